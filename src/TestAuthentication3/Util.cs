/*
 * Blocking HTTP helpers that apply a TalbeToAuth's settings to one request each, plus discovery of
 * client certificates usable for TLS client authentication. Each public request method runs its
 * private async worker on the thread pool and waits for it. Results come back mainly through the
 * shared AsyncResponse (Status, StatusCode, Response, Error), with the return value mirroring
 * Status. Every worker builds a fresh HttpClientHandler and has prepareHandler set up server
 * certificate checking, credentials and the client certificate. It then wraps the handler in an
 * HttpClient, adds any bearer header through addBearerToken, sends one request and records the
 * outcome.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using System.IO.Compression;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http.Json;
using System.Net;
using System.Diagnostics.Metrics;
using Microsoft.Identity.Client.Kerberos;
using Microsoft.Identity.Client;
using System.Net.Security;
using System.Net.NetworkInformation;
using System.Dynamic;
using System.Linq;
using SelroRel;

namespace TestAuthentication3
{
    public class Util
    {
        /// <summary>
        /// Scans every store location and store name and collects eligible certificates keyed by
        /// "subject&lt;&lt;issuer". thumbprintDel separates the thumbprint prefix that is added on
        /// a key clash, so a caller can split the thumbprint back off a prefixed key.
        /// </summary>
        public static Dictionary<string, X509Certificate2> AllEligibleClientCertificates(string thumbprintDel)
        {
            Dictionary<string, X509Certificate2> eligibleCerts = new Dictionary<string, X509Certificate2>();
            var locations = Enum.GetValues(typeof(StoreLocation));
            foreach (StoreLocation storeLocation in locations)
            {
                var names = Enum.GetValues(typeof(StoreName));
                foreach (StoreName storeName in names)
                {
                    var store = new X509Store(storeName, storeLocation);
                    try
                    {
                        // OpenExistingOnly makes a store that does not exist throw
                        // CryptographicException. The empty catch below swallows it, and the scan
                        // goes on with the next store.
                        store.Open(OpenFlags.OpenExistingOnly);
                        var certs = GetEligibleClientCertificates(store.Certificates, false);
                        foreach (var cert in certs)
                        {
                            var message = cert.SubjectName.Name + "<<" + cert.IssuerName.Name;
                            // A second certificate with the same subject and issuer, or the same
                            // certificate found in another store, gets the key "thumbprint +
                            // thumbprintDel + subject<<issuer". A third one with the same
                            // thumbprint hits an existing key, and Add throws ArgumentException,
                            // which this catch does not handle.
                            if (eligibleCerts.ContainsKey(message))
                            {
                                message = cert.Thumbprint + thumbprintDel + message;
                            }
                            eligibleCerts.Add(message, cert);
                        }

                        store.Close();
                    }
                    catch (System.Security.Cryptography.CryptographicException)
                    {

                    }
                }
            }
            return eligibleCerts;
        }

        /// <summary>
        /// Keeps the certificates that have a private key, have no EKU extension or list the
        /// client-authentication OID, and are inside their validity window at the current time. An
        /// empty collection returns an empty list at once.
        /// </summary>
        public static List<X509Certificate2> GetEligibleClientCertificates(X509Certificate2Collection candidateCerts, bool test)
        {
            var eligibleCerts = new List<X509Certificate2>();

            if (candidateCerts.Count == 0) { return eligibleCerts; }

            // https://oidref.com/1.3.6.1.5.5.7.3.2
            var clientAuthenticationOID = new System.Security.Cryptography.Oid("1.3.6.1.5.5.7.3.2");

            foreach (X509Certificate2 cert in candidateCerts)
            {
                // With test true, certificates without a private key are considered too, so the
                // filter can run on public-only certificates.
                if (cert.HasPrivateKey || test)
                {
                    bool found = false;
                    bool foundEKU = false;
                    foreach (var ext in cert.Extensions)
                    {
                        if (ext is X509EnhancedKeyUsageExtension eku)
                        {
                            found = true;
                            foreach (var x in eku.EnhancedKeyUsages)
                            {
                                if (x.Value.Equals(clientAuthenticationOID.Value))
                                {
                                    foundEKU = true;
                                }
                            }
                        }
                    }
                    // For certificates without an EKU extension, a chain is built with online
                    // revocation checking over the whole chain, which may contact revocation
                    // servers. Whether the certificate is kept depends only on the EKU flags and
                    // the dates below.
                    if (!found)
                    {
                        var chain = new X509Chain();
                        chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                        chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                        chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                        chain.Build(cert);
                    }
                    // Example: a certificate with no EKU extension (found false) passes. One whose
                    // EKU lists only server authentication (found true, foundEKU false) is
                    // dropped.
                    if (!found || foundEKU)
                    {
                        // NotBefore and NotAfter are in local time, so they are compared with
                        // DateTime.Now. A certificate that expired yesterday is dropped.
                        if (cert.NotAfter >= DateTime.Now && cert.NotBefore <= DateTime.Now)
                        {
                            eligibleCerts.Add(cert);
                        }
                    }
                }
            }
            return eligibleCerts;
        }

        /// <summary>
        /// Sends a fixed WebDAV PROPFIND body that asks only for displayname. sendRequest adds the
        /// Depth: 1 header, so the server answers for the URL and its direct children.
        /// </summary>
        public static bool Propfind(string url, TalbeToAuth auth, AsyncResponse returnStatus)
        {
            string strBody;
            try
            {
                strBody = "<?xml version=\"1.0\"?><d:propfind xmlns:d='DAV:'><d:prop><d:displayname/></d:prop></d:propfind>";
                // Wait blocks the caller until the request finishes. An exception that escapes the
                // worker arrives wrapped in AggregateException, so Error then holds the wrapper's
                // message.
                Task.Run(async () =>
                            await sendRequest(url, strBody, new HttpMethod("PROPFIND"), auth, returnStatus)
                            ).Wait();
                return returnStatus.Status;
            }
            catch (Exception ex)
            {
                returnStatus.Error = ex.Message;
                returnStatus.Status = false;
                return false;
            }
        }

        /// <summary>
        /// Same as the other Propfind, but the caller supplies the XML body.
        /// </summary>
        public static bool Propfind(string url, string strBody, TalbeToAuth auth, AsyncResponse returnStatus)
        {
            try
            {
                Task.Run(async () =>
                    await sendRequest(url, strBody, new HttpMethod("PROPFIND"), auth, returnStatus)
                    ).Wait();
                return returnStatus.Status;
            }
            catch (Exception ex)
            {
                returnStatus.Error = ex.Message;
                returnStatus.Status = false;
                return false;
            }
        }

        /// <summary>
        /// strBody is attached as request content even for GET; an empty string sends an empty
        /// text/plain body.
        /// </summary>
        public static bool Get(string url, string strBody, TalbeToAuth auth, AsyncResponse returnStatus)
        {
            try
            {
                Task.Run(async () =>
                    await sendRequest(url, strBody, HttpMethod.Get, auth, returnStatus)
                    ).Wait();
                return returnStatus.Status;
            }
            catch (Exception ex)
            {
                returnStatus.Error = ex.Message;
                returnStatus.Status = false;
                return false;
            }
        }

        /// <summary>
        /// Runs sendRequest with any HTTP method. Success means the status code is at most 220, as
        /// decided in sendRequest.
        /// </summary>
        public static bool SendRequest(string url, string strBody, HttpMethod method, TalbeToAuth auth, AsyncResponse returnStatus)
        {
            try
            {
                Task.Run(async () =>
                    await sendRequest(url, strBody, method, auth, returnStatus)
                    ).Wait();
                return returnStatus.Status;
            }
            catch (Exception ex)
            {
                returnStatus.Error = ex.Message;
                returnStatus.Status = false;
                return false;
            }
        }

        /// <summary>
        /// Behaves exactly like DownloadFile; both run downloadFile with the same arguments.
        /// </summary>
        public static bool DownloadFileAPI(string url, string destinationPath, TalbeToAuth auth, AsyncResponse returnStatus, bool compress = false)
        {
            try
            {
                Task.Run(async () =>
                    await downloadFile(url, destinationPath, auth, returnStatus, compress)
                    ).Wait();
                return returnStatus.Status;
            }
            catch (Exception ex)
            {
                returnStatus.Error = ex.Message;
                returnStatus.Status = false;
                return false;
            }
        }

        public static bool DownloadFile(string url, string destinationPath, TalbeToAuth auth, AsyncResponse returnStatus, bool compress = false)
        {
            try
            {
                Task.Run(async () =>
                    await downloadFile(url, destinationPath, auth, returnStatus, compress)
                    ).Wait();
                return returnStatus.Status;
            }
            catch (Exception ex)
            {
                returnStatus.Error = ex.Message;
                returnStatus.Status = false;
                return false;
            }
        }
        /// <summary>
        /// Each method rewinds the buffered body and decompresses all of it into a new byte array.
        /// Disposing the decompression stream also disposes the input MemoryStream, so callers must
        /// not read it afterwards.
        /// </summary>
        internal class Decompressor
        {
            public static async Task<byte[]> GZip(MemoryStream inputStream, CancellationToken cancel = default)
            {
                // The caller has just written into the stream, which leaves it at its end, so it
                // is rewound before reading.
                inputStream.Position = 0;

                using (var outputStream = new MemoryStream())
                {
                    using (var compressionStream = new GZipStream(inputStream, CompressionMode.Decompress))
                        await compressionStream.CopyToAsync(outputStream, cancel);

                    return outputStream.ToArray();
                }
            }
            public static async Task<byte[]> Brotli(MemoryStream inputStream, CancellationToken cancel = default)
            {
                inputStream.Position = 0;

                using (var outputStream = new MemoryStream())
                {
                    using (var compressionStream = new BrotliStream(inputStream, CompressionMode.Decompress))
                        await compressionStream.CopyToAsync(outputStream, cancel);

                    return outputStream.ToArray();
                }
            }
            public static async Task<byte[]> Deflate(MemoryStream inputStream, CancellationToken cancel = default)
            {
                inputStream.Position = 0;

                using (var outputStream = new MemoryStream())
                {
                    using (var compressionStream = new DeflateStream(inputStream, CompressionMode.Decompress))
                        await compressionStream.CopyToAsync(outputStream, cancel);

                    return outputStream.ToArray();
                }
            }

            /// <summary>
            /// Decompresses raw DEFLATE data exactly as Deflate does.
            /// </summary>
            public static async Task<byte[]> Dummy(MemoryStream inputStream, CancellationToken cancel = default)
            {
                inputStream.Position = 0;

                using (var outputStream = new MemoryStream())
                {
                    using (var compressionStream = new DeflateStream(inputStream, CompressionMode.Decompress))
                        await compressionStream.CopyToAsync(outputStream, cancel);

                    return outputStream.ToArray();
                }
            }
        }
        /// <summary>
        /// Writes the GET response body to destinationPath. With compress set, it asks for gzip,
        /// deflate or br and decodes the body itself. Status is true only for status code 200 or
        /// lower.
        /// </summary>
        private static async Task downloadFile(string url, string destinationPath, TalbeToAuth auth, AsyncResponse returnStatus, bool compress)
        {
            var handler = new HttpClientHandler();
            try
            {
                // A false result means prepareHandler has already filled in Status and Error. A
                // thrown exception, such as missing Basic credentials, is recorded here instead.
                bool res = prepareHandler(handler, url, auth, returnStatus);
                if (!res)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                returnStatus.Status = false;
                returnStatus.Error = ex.Message;
                return;
            }
            using (var httpClient = new HttpClient(handler))
            {
                addBearerToken(httpClient, auth);
                // The handler's automatic decompression is left at its default of none. The
                // Accept-Encoding sent here therefore decides whether the body arrives compressed,
                // and a compressed body must be decoded by hand below.
                httpClient.DefaultRequestHeaders.AcceptEncoding.Clear();
                if (compress)
                {
                    httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                    httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
                    httpClient.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("br"));
                }
                httpClient.DefaultRequestHeaders.AcceptLanguage.Clear();
                httpClient.DefaultRequestHeaders.AcceptLanguage.Add(new StringWithQualityHeaderValue("*"));

                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("*/*"));

                try
                {
                    var response = await httpClient.GetAsync(url);
                    if (compress)
                    {
                        byte[] data = null;
                        using (var ms = new MemoryStream())
                        {
                            await response.Content.CopyToAsync(ms);
                            // Only the first Content-Encoding value is considered. A missing or
                            // unknown encoding leaves data null, and the raw bytes are written
                            // unchanged.
                            switch (response.Content.Headers.ContentEncoding.FirstOrDefault())
                            {
                                case "br":
                                    data = await Util.Decompressor.Brotli(ms);
                                    break;
                                case "gzip":
                                    data = await Util.Decompressor.GZip(ms);
                                    break;
                                case "deflate":
                                    data = await Util.Decompressor.Deflate(ms);
                                    break;
                            }
                            if (data == null)
                            {
                                using (FileStream fsData = new FileStream(destinationPath, FileMode.Create))
                                {
                                    // ms sits at its end after CopyToAsync, so it is rewound first.
                                    ms.Position = 0;
                                    ms.CopyTo(fsData);
                                    fsData.Flush();
                                }
                            }
                            else
                            {
                                File.WriteAllBytes(destinationPath, data);
                            }
                        }
                    }
                    else
                    {
                        // Without compression, the body streams straight into the file without
                        // being buffered in memory.
                        using (FileStream fsData = new FileStream(destinationPath, FileMode.Create))
                        {
                            await response.Content.CopyToAsync(fsData);
                            fsData.Flush();
                        }
                    }
                    // The file is already written at this point, so an error response body still
                    // ends up at destinationPath. Example: 206 PartialContent is greater than OK
                    // (200) and counts as a failure.
                    returnStatus.StatusCode = response.StatusCode;
                    if (returnStatus.StatusCode > System.Net.HttpStatusCode.OK)
                    {
                        returnStatus.Error = "Request failed.\r\n" + response.ToString();
                        returnStatus.Status = false;
                        return;
                    }
                    returnStatus.Status = true;
                }
                catch (Exception rq)
                {
                    returnStatus.Error = rq.Message;
                    returnStatus.Status = false;
                }
            }
        }

        /// <summary>
        /// Uploads the file's raw bytes with PUT through uploadFile.
        /// </summary>
        public static bool UploadFile(string uploadUrl, string filePath, TalbeToAuth auth, AsyncResponse returnStatus)
        {
            {
                try
                {
                    Task.Run(async () =>
                                await uploadFile(uploadUrl, filePath, auth, returnStatus)
                                ).Wait();
                    return returnStatus.Status;
                }
                catch (Exception ex)
                {
                    returnStatus.Error = ex.Message;
                    returnStatus.Status = false;
                    return false;
                }
            }

        }

        /// <summary>
        /// A null param picks uploadFileApi, which sends one multipart part named "formFile". Any
        /// other value picks uploadFileApiAlt, which sends a "file" part plus a "Param" text part.
        /// </summary>
        public static bool UploadFileAPI(string uploadUrl, string filePath, TalbeToAuth auth, AsyncResponse returnStatus,
                                        string param = null)
        {
            var alt = param == null;
            {
                try
                {
                    var task = alt ?
                                    Task.Run(async () =>
                                        await uploadFileApi(uploadUrl, filePath, auth, returnStatus)
                                        ) :

                                    Task.Run(async () =>
                                        await uploadFileApiAlt(uploadUrl, filePath, param, auth, returnStatus)
                                        );
                    task.Wait();
                    return returnStatus.Status;
                }
                catch (Exception ex)
                {
                    returnStatus.Error = ex.Message;
                    returnStatus.Status = false;
                    return false;
                }
            }
        }

        /// <summary>
        /// Posts a multipart form with the file streamed from disk under the name "file" and param
        /// as a text part "Param". On success the response body goes into Response; otherwise it
        /// goes into Error.
        /// </summary>
        private static async Task uploadFileApiAlt(string url, string filePath, string param, TalbeToAuth auth, AsyncResponse returnStatus)
        {

            try
            {
                var handler = new HttpClientHandler();
                bool res = prepareHandler(handler, url, auth, returnStatus);
                if (!res)
                {
                    return;
                }

                using (var client = new HttpClient(handler))
                using (var form = new MultipartFormDataContent())
                {
                    addBearerToken(client, auth);
                    var filename = Path.GetFileName(filePath);
                    // The file is opened for reading, shared with other readers, and is closed
                    // only when the form disposes its parts.
                    var fileContent = new StreamContent(File.OpenRead(filePath));
                    var fileparam = new StringContent(param);

                    form.Add(fileContent, "file", filename);
                    form.Add(fileparam, "Param");
                    // The request targets url directly. Response, StatusCode and Status are all
                    // set from the one SendAsync result.
                    var httpRqMsg = new HttpRequestMessage(HttpMethod.Post, url) { Content = form };
                    var response = await client.SendAsync(httpRqMsg);
                    var body = await response.Content.ReadAsStringAsync();
                    returnStatus.StatusCode = response.StatusCode;
                    if (!response.IsSuccessStatusCode)
                    {
                        returnStatus.Error = body;
                        returnStatus.Status = false;
                        return;
                    }
                    else
                    {
                        returnStatus.Response = body;
                        returnStatus.Status = true;
                        return;
                    }
                }
            }
            catch (Exception x)
            {
                var msg = "upload file (via API): '" + url + "'  -- ERROR(S): " + x.Message +
                            (x.InnerException == null ? "" : x.InnerException.Message);
                returnStatus.Response = msg;
            }
        }

        /// <summary>
        /// Reads the whole file into memory and posts it as one multipart part named "formFile",
        /// using the file's own name.
        /// </summary>
        private static async Task uploadFileApi(string url, string filePath, TalbeToAuth auth, AsyncResponse returnStatus)
        {

            try
            {
                var handler = new HttpClientHandler();
                bool res = prepareHandler(handler, url, auth, returnStatus);
                if (!res)
                {
                    return;
                }

                using (var client = new HttpClient(handler))
                using (var form = new MultipartFormDataContent())
                {
                    addBearerToken(client, auth);
                    var data = await File.ReadAllBytesAsync(filePath);
                    using (HttpContent fileContent = new ByteArrayContent(data))
                    {
                        // The part's own Content-Type is set to multipart/form-data instead of a
                        // type for the file data.
                        fileContent.Headers.ContentType =
                            MediaTypeHeaderValue.Parse("multipart/form-data");
                        form.Add(fileContent, "formFile", Path.GetFileName(filePath));
                        // The empty relative URI passed to PostAsync resolves against BaseAddress,
                        // so the POST goes to url itself.
                        client.BaseAddress = new Uri(url);
                        var response = await client.PostAsync("", form);
                        var body = await response.Content.ReadAsStringAsync();
                        returnStatus.StatusCode = response.StatusCode;
                        if (!response.IsSuccessStatusCode)
                        {
                            returnStatus.Error = body;
                            returnStatus.Status = false;
                            return;
                        }
                        else
                        {
                            returnStatus.Response = body;
                            returnStatus.Status = true;
                            return;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                var msg = "upload file (via API): '" + url + "'  -- ERROR(S): " + x.Message +
                            (x.InnerException == null ? "" : x.InnerException.Message);
                returnStatus.Response = msg;
            }
        }
        /// <summary>
        /// Sends the file as application/octet-stream with PUT. On success the response body goes
        /// into Response; on a failure status it goes into Error.
        /// </summary>
        private static async Task uploadFile(string url, string filePath, TalbeToAuth auth, AsyncResponse returnStatus)
        {
            try
            {
                // The file is read before any HTTP setup, so a missing file throws at once. The
                // catch below records that message in Response.
                var data = File.ReadAllBytes(filePath);
                var handler = new HttpClientHandler();
                bool res = prepareHandler(handler, url, auth, returnStatus);
                if (!res)
                {
                    return;
                }

                using (var httpClient = new HttpClient(handler))
                using (var content = new ByteArrayContent(data))
                {
                    addBearerToken(httpClient, auth);
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

                    var response = await httpClient.PutAsync(url, content);
                    var body = await response.Content.ReadAsStringAsync();
                    returnStatus.StatusCode = response.StatusCode;
                    if (!response.IsSuccessStatusCode)
                    {
                        returnStatus.Error = body;
                        returnStatus.Status = false;
                        return;
                    }
                    else
                    {
                        returnStatus.Response = body;
                        returnStatus.Status = true;
                        return;
                    }
                }
            }
            catch (Exception x)
            {
                var msg = "upload file: '" + url + "'  -- ERROR(S): " + x.Message +
                            (x.InnerException == null ? "" : x.InnerException.Message);
                returnStatus.Response = msg;
            }
        }

        /// <summary>
        /// Sends one request with strBody as its content. The response body is always kept in
        /// Response, and Status is true only for status codes up to 220.
        /// </summary>
        private static async Task sendRequest(string url, string strBody, HttpMethod method, TalbeToAuth auth, AsyncResponse returnStatus)
        {

            var handler = new HttpClientHandler();
            try
            {
                bool res = prepareHandler(handler, url, auth, returnStatus);
                if (!res)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                returnStatus.Status = false;
                returnStatus.Error = ex.Message;
                return;
            }
            using (var httpClient = new HttpClient(handler))
            {
                httpClient.DefaultRequestHeaders.AcceptLanguage.Clear();
                httpClient.DefaultRequestHeaders.AcceptLanguage.Add(new StringWithQualityHeaderValue("*"));

                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("*/*"));
                // Sends "Connection: close", so the server closes the connection after this single
                // request.
                httpClient.DefaultRequestHeaders.ConnectionClose = true;
                addBearerToken(httpClient, auth);
                if (auth.AuthenticationType == AuthCode.Basic && auth.PreAuthenticate)
                {
                    var pwd = auth.GetPassword(out bool res);
                    if (res)
                    {
                        var userName = String.IsNullOrEmpty(auth.Domain) ? auth.UserId : auth.Domain + "\\" + auth.UserId;
                        httpClient.DefaultRequestHeaders.Authorization =
                            new AuthenticationHeaderValue("Basic",
                                Convert.ToBase64String(
                                    System.Text.Encoding.UTF8.GetBytes($"{userName}:{pwd}")));
                    }
                }
                try
                {
                    // The url becomes both the base address and the absolute request URI. A
                    // malformed url throws here and is recorded in Error.
                    httpClient.BaseAddress = new Uri(url);
                    var requestMessage = new HttpRequestMessage(method, httpClient.BaseAddress);
                    
                    // PROPFIND gets the Depth: 1 header and a UTF-8 text/xml body. Every other
                    // method sends strBody as a plain StringContent.
                    if (method.Method.Equals("PROPFIND", StringComparison.OrdinalIgnoreCase))
                    {
                        httpClient.DefaultRequestHeaders.Add("Depth", "1");
                        requestMessage.Content = new StringContent(strBody, Encoding.UTF8, "text/xml");
                    }
                    else
                    {
                        requestMessage.Content = new StringContent(strBody);
                    }

                    var response = await httpClient.SendAsync(requestMessage);
                    // The body is stored before the status check, so a failed call still returns
                    // the server's reply in Response.
                    returnStatus.Response = await response.Content.ReadAsStringAsync();
                    returnStatus.StatusCode = response.StatusCode;
                    // Example: 204 NoContent passes, while 401 Unauthorized or 404 NotFound sets
                    // Status false with the full response description in Error.
                    if ((int)returnStatus.StatusCode > 220)
                    {
                        returnStatus.Error = "Request failed.\r\n" + response.ToString();
                        returnStatus.Status = false;
                        return;
                    }
                    returnStatus.Status = true;
                }
                catch (Exception rq)
                {
                    returnStatus.Error = rq.Message;
                    returnStatus.Status = false;
                }
            }
        }

        /// <summary>
        /// Configures the handler for the account's mode and attaches any client certificate. It
        /// returns false with Status and Error filled in for an unsupported mode or a missing
        /// token, and throws when Basic or Own credentials cannot be built.
        /// </summary>
        static bool prepareHandler(HttpClientHandler handler, string url, TalbeToAuth auth, AsyncResponse returnStatus)
        {
            // The server certificate is accepted only when the platform's validation reported no
            // policy errors.
            handler.ServerCertificateCustomValidationCallback = delegate (HttpRequestMessage arg1, X509Certificate2 arg2, X509Chain arg3, SslPolicyErrors arg4)
            {
                return arg4 == SslPolicyErrors.None;
            };

            switch (auth.AuthenticationType)
            {
                // The handler sends the credentials of the account the process runs as.
                case AuthCode.WindowsIntegrated:
                    handler.UseDefaultCredentials = true;
                    break;
                // GetCredentialCache registers the credentials for the "Basic" scheme on this
                // exact url. A failure becomes an exception, which the workers record as Error.
                case AuthCode.Basic:
                case AuthCode.Own:
                    var credCache = auth.GetCredentialCache(url, out bool ok);
                    if (!ok)
                    {
                        throw new Exception("Unable to get Credentials for " + url);
                    }
                    handler.Credentials = credCache;
                    break;
                case AuthCode.AzureOpenConnect:
                case AuthCode.GoogleOpenConnect:
                    // The token is only checked here; the Authorization header is set later on
                    // each request's client.
                    var tokenString = auth.GetBearerTokenString();
                    // Only null is rejected; an empty token string passes this check.
                    if (tokenString == null)
                    {
                        returnStatus.Status = false;
                        returnStatus.Error = "Oauth2 token not present.";
                        return false;
                    }
                    break;
                // SAML is refused outright. Anonymus has no case, so it falls through with no
                // credentials set.
                case AuthCode.SAML:
                    returnStatus.Status = false;
                    returnStatus.Error = "Authentication not supported: " + auth.AuthenticationType.ToString();
                    return false;
            }
            // The client certificate applies with any mode that reaches here.
            var cert = auth.GetCertificate();
            if (cert != null)
            {
                handler.ClientCertificateOptions = ClientCertificateOption.Manual;

                // The connection is limited to TLS 1.2 whenever a client certificate is attached.
                handler.SslProtocols = System.Security.Authentication.SslProtocols.Tls12;
                handler.ClientCertificates.Add(cert);
                handler.PreAuthenticate = auth.PreAuthenticate;
            }
            return true;
        }

        /// <summary>
        /// Sends the token set on auth as the bearer Authorization header for the two token types.
        /// </summary>
        static void addBearerToken(HttpClient client, TalbeToAuth auth)
        {
            // For any other type the Authorization header stays as it is, so sendRequest's Basic
            // header, set afterwards, is not affected.
            if (auth.AuthenticationType == AuthCode.AzureOpenConnect || auth.AuthenticationType == AuthCode.GoogleOpenConnect)
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", auth.GetBearerTokenString());
        }
    }
}
