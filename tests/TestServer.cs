/*
 * Runs a minimal local HTTP server for the download and upload tests. The constructor picks a
 * port, starts listening and starts a background loop that passes each context to the handler and
 * then closes the response; Dispose closes the listener, which ends that loop.
 */
using System.Net;
using System.Net.Sockets;

namespace TestAuthentication3.Tests;

/// <summary>
/// An HttpListener on a free port of 127.0.0.1 that hands each request to the test's handler.
/// </summary>
sealed class TestServer : IDisposable
{
    private readonly HttpListener m_listener = new();

    public string Url { get; }

    public TestServer(Action<HttpListenerContext> handle)
    {
        // Binding a TcpListener to port 0 lets the OS choose a free port, which is read back and
        // released for the HttpListener prefix.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = $"http://127.0.0.1:{port}/";
        m_listener.Prefixes.Add(Url);
        m_listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context;
                // GetContextAsync throws once Dispose closes the listener; returning here ends the
                // loop.
                try { context = await m_listener.GetContextAsync(); }
                catch (Exception) { return; }
                handle(context);
                context.Response.Close();
            }
        });
    }

    public static string ReadBody(HttpListenerRequest request)
    {
        using var reader = new StreamReader(request.InputStream, request.ContentEncoding);
        return reader.ReadToEnd();
    }

    public static void Reply(HttpListenerResponse response, int status, byte[] body, string encoding = null)
    {
        // Status and headers are set before the body is written, because HttpListener sends
        // headers with the first write to OutputStream.
        response.StatusCode = status;
        if (encoding != null)
            response.AddHeader("Content-Encoding", encoding);
        response.OutputStream.Write(body, 0, body.Length);
    }

    public void Dispose() => m_listener.Close();
}
