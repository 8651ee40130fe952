/*
 * Covers the network helpers in Util against certificate files and a local TestServer. Certificate
 * tests load fixtures from a certs folder beside the test binaries. Download tests serve one fixed
 * payload either raw or compressed and compare the saved file byte for byte. The remaining tests
 * record which headers reach the server, or that nothing reaches it at all.
 */
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using SelroRel;
using Xunit;

namespace TestAuthentication3.Tests;

public class UtilTests
{
    /// <summary>
    /// All fixtures are opened from the certs folder under the test output directory with the same
    /// password.
    /// </summary>
    private static X509Certificate2 certificate(string file) =>
        new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "certs", file), "test");

    [Fact]
    public void GetEligibleClientCertificates_KeepsOnlyValidClientCertificatesWithKey()
    {
        var client = certificate("client.pfx");
        var candidates = new X509Certificate2Collection(new[]
        {
            client, certificate("client.cer"), certificate("server.pfx"), certificate("expired.pfx")
        });

        // Of four candidates only client.pfx is expected back; a .cer file carries no private key,
        // and the server and expired fixtures are rejected too.
        var eligible = Util.GetEligibleClientCertificates(candidates, false);

        Assert.Equal(new[] { client }, eligible);
    }

    private static readonly byte[] s_content = Encoding.UTF8.GetBytes("downloaded content, downloaded content");

    private static byte[] compressed(string encoding)
    {
        if (encoding == "br")
            return BrotliSharpLib.Brotli.CompressBuffer(s_content, 0, s_content.Length);
        var ms = new MemoryStream();
        // Disposing the compression stream at the end of the using block flushes its final block;
        // ToArray runs after that, and a MemoryStream still allows ToArray once closed.
        using (Stream zip = encoding == "gzip" ? new GZipStream(ms, CompressionMode.Compress) : new DeflateStream(ms, CompressionMode.Compress))
            zip.Write(s_content, 0, s_content.Length);
        return ms.ToArray();
    }

    [Theory]
    [InlineData("gzip")]
    [InlineData("deflate")]
    [InlineData("br")]
    [InlineData(null)]
    public void DownloadFileCompressed_DecodesTheAnswer(string encoding)
    {
        string acceptEncoding = null;
        using var server = new TestServer(c =>
        {
            acceptEncoding = c.Request.Headers["Accept-Encoding"];
            // For null the raw bytes go out with no Content-Encoding header, so the same
            // assertions also cover an uncompressed answer.
            TestServer.Reply(c.Response, 200, encoding == null ? s_content : compressed(encoding), encoding);
        });
        string path = Path.GetTempFileName();
        var status = new AsyncResponse();

        // The helper must advertise Brotli in Accept-Encoding and write the decoded bytes, not the
        // compressed ones, to the file; status.Error becomes the failure message.
        bool ok = Util.DownloadFile(server.Url, path, new TalbeToAuth { AuthenticationType = AuthCode.Anonymus }, status, true);

        Assert.True(ok, status.Error);
        Assert.Contains("br", acceptEncoding);
        Assert.Equal(s_content, File.ReadAllBytes(path));
        File.Delete(path);
    }

    [Fact]
    public void RequestDownloadAndUploads_SendTheBearerToken()
    {
        var authorizations = new List<string>();
        using var server = new TestServer(c =>
        {
            authorizations.Add(c.Request.Headers["Authorization"]);
            // The uploaded body is read before replying, so the upload requests are not answered
            // mid-send.
            TestServer.ReadBody(c.Request);
            TestServer.Reply(c.Response, 200, s_content);
        });
        var auth = new TalbeToAuth { AuthenticationType = AuthCode.GoogleOpenConnect };
        auth.SetBearerTokenString("token1");
        string path = Path.GetTempFileName();

        Util.Get(server.Url, "", auth, new AsyncResponse());
        Util.DownloadFile(server.Url, path, auth, new AsyncResponse());
        Util.UploadFile(server.Url, path, auth, new AsyncResponse());
        Util.UploadFileAPI(server.Url, path, auth, new AsyncResponse());
        Util.UploadFileAPI(server.Url, path, auth, new AsyncResponse(), "param");
        File.Delete(path);

        // All five calls, one Get, one download and three uploads, must carry the same bearer
        // header.
        Assert.Equal(Enumerable.Repeat("Bearer token1", 5), authorizations);
    }

    [Fact]
    public void Requests_RefusedBeforeSending()
    {
        bool reached = false;
        using var server = new TestServer(c => reached = true);
        var saml = new AsyncResponse();
        var basicWithoutDomain = new AsyncResponse();

        // SAML is refused by type, and Basic without a Domain fails to build credentials; both
        // fail before any request, so the handler never sets reached.
        Util.Get(server.Url, "", new TalbeToAuth { AuthenticationType = AuthCode.SAML }, saml);
        Util.Get(server.Url, "", new TalbeToAuth { AuthenticationType = AuthCode.Basic, UserId = "alice" }, basicWithoutDomain);

        Assert.False(saml.Status);
        Assert.Equal("Authentication not supported: SAML", saml.Error);
        Assert.False(basicWithoutDomain.Status);
        Assert.Equal("Unable to get Credentials for " + server.Url, basicWithoutDomain.Error);
        Assert.False(reached);
    }
}
