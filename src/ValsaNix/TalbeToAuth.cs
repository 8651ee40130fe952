/*
 * Keeps one sign-in profile for reaching a server, either as Windows or Basic network credentials
 * or as a bearer token fetched through AzureAuth or KeycloakFedAuth. Callers set the
 * authentication type and its settings and store a password through SetPassword. They then call
 * GetCredentialCache for credential-based sign-in, or one of the FetchBearerToken methods followed
 * by GetBearerTokenString. Failures come back as boolean results plus a last-error string that the
 * fetch and load paths write. Profiles persist as Base64-encoded JSON through Serialize and
 * FromBase64Json, and FromBase64Json reloads the client certificate from the saved thumbprint.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Duende.IdentityModel.OidcClient;
using Microsoft.Identity.Client;
using SelroRel;
using static SelroRel.SoaBrowser;

namespace ValsaNix
{
    /// <summary>
    /// Holds one sign-in profile; Clone copies the sign-in settings and the platform, not the
    /// timeout, window handle, per-call flags or bearer token.
    /// </summary>
    public class TalbeToAuth
    {
        #region Immutable settings
        /// <summary>
        /// Read only by FetchBearerTokenStringSync, which hands its timed wait to it; the
        /// constructor taking a platform and copyFrom are what set it.
        /// </summary>
        private BRIVANIX.IPlatformService _platform;
        #endregion
        public AuthCode AuthenticationType { get; set; } = AuthCode.WindowsIntegrated;
        public Oauth2SettingsAzure AzureSettings { get; set; } = new Oauth2SettingsAzure();
        public Oauth2SettingsStandard StandardSettings { get; set; } = new Oauth2SettingsStandard();
        public Oauth2SettingsGoogle GoogleSettings { get; set; } = new Oauth2SettingsGoogle();
        public bool PreAuthenticate { get; set; } = true;
        // default-user credentials.
        public string Name { get; set; } = "";
        public string Domain { get; set; } = "";
        public string UserId { get; set; } = "";
        /// <summary>
        /// One value drives both the cancellation token given to the token request and the
        /// platform's timed wait, so 40 means both give up after 40 seconds.
        /// </summary>
        public int TimeoutSeconds { get; set; } = 40;
        // A window handle, which System.Text.Json cannot write or read, stays out of the JSON.
        [JsonIgnore]
        public nint FormHandle { get; set; } = nint.Zero;

        private string m_notifications = "";
        private string m_lastErr = "";
        /// <summary>
        /// Written by the platform wait in FetchBearerTokenStringSync and reset to 0 at its start;
        /// the async fetch leaves it untouched.
        /// </summary>
        private double m_elapsedTime;

        public TalbeToAuth(BRIVANIX.IPlatformService platform) =>
            _platform = platform;

        /// <summary>
        /// True for the three OIDC types, whose sign-in yields a bearer token rather than network
        /// credentials.
        /// </summary>
        public bool IsTokenAuth =>
            (AuthenticationType == AuthCode.AzureOidc ||
             AuthenticationType == AuthCode.StandardOidc ||
             AuthenticationType == AuthCode.GoogleOidc);

        public bool IsIntegratedAuth
        {
            get { return AuthenticationType == AuthCode.WindowsIntegrated; }
            // Setting false only demotes WindowsIntegrated to Basic; if the type is already, say,
            // AzureOidc, setting false leaves it as AzureOidc.
            set { if (value) AuthenticationType = AuthCode.WindowsIntegrated; else if (AuthenticationType == AuthCode.WindowsIntegrated) AuthenticationType = AuthCode.Basic; }
        }
        public bool Kerberos { get; set; } = false;
        /// <summary>
        /// Depends on the loaded certificate object, not on CertThumbPrint, so a thumbprint alone
        /// does not make this true.
        /// </summary>
        public bool UseCertificate => m_certificate != null;       
        // Password
        private string m_password = "";
        /// <summary>
        /// Holds ciphertext from Secure.EncryptToString; the setter stores the value as given so
        /// JSON loading can restore it without encrypting twice.
        /// </summary>
        public string EncryptedPassword
        {
            get { return m_password; }
            set { m_password = value; }
        }
        public bool KeepPassword { get; set; } = false;

        // Client Certificate
        private string m_thumbprint = "";
        public string CertThumbPrint
        {
            get { return m_thumbprint; }
            set { m_thumbprint = value; }
        }
        private X509Certificate2? m_certificate = null;

        private string m_bearerToken = "";
        public bool Reinitialize { get; set; } = false;
        public bool ForceLogin { get; set; } = false;
        public bool WithBroker { get; set; } = false;
        public double GetElapsedTime() => m_elapsedTime;
        public string GetBearerTokenString() => m_bearerToken;
        
        /// <summary>
        /// Used by JSON deserialization, so a loaded profile starts with no platform service.
        /// </summary>
        public TalbeToAuth() { }
        public TalbeToAuth(string name) { Name = name; }

        public TalbeToAuth Clone() =>
            new TalbeToAuth(Name).copyFrom(this);

        /// <summary>
        /// The token settings objects are shared with the source, not copied.
        /// </summary>
        private TalbeToAuth copyFrom(TalbeToAuth other)
        {
            _platform = other._platform;
            Name = other.Name;
            AuthenticationType = other.AuthenticationType;
            AzureSettings = other.AzureSettings;
            StandardSettings = other.StandardSettings;
            GoogleSettings = other.GoogleSettings;
            PreAuthenticate = other.PreAuthenticate;
            Kerberos = other.Kerberos;
            Domain = other.Domain;
            UserId = other.UserId;
            EncryptedPassword = other.EncryptedPassword;
            KeepPassword = other.KeepPassword;
            CertThumbPrint = other.CertThumbPrint;
            // The same certificate object is shared with the source rather than reloaded from the
            // thumbprint.
            m_certificate = other.GetCertificate();
            return this;
        }

        public bool SetPassword(string passw)
        {
            // On failed encryption the previously stored password stays in place and false is
            // returned.
            string encrypted = Secure.EncryptToString(passw, out bool ok);
            if (ok)
            {
                m_password = encrypted;
                return true;
            }
            return false;
        }

        public string GetPassword(out bool ok)
        {
            // A blank stored password counts as failure without calling the decryptor.
            if (string.IsNullOrWhiteSpace(m_password))
            {
                ok = false;
                return string.Empty;
            }
            return Secure.DecryptString(m_password, out ok);
        }

        public void SetCertificate(X509Certificate2 cert)
        {
            m_certificate = cert;
            m_thumbprint = cert.Thumbprint;
        }

        public X509Certificate2? GetCertificate() => m_certificate;

        public void ClearCertificate()
        {
            NetUtil.ClearRegistryCertificate();
            m_thumbprint = string.Empty;
        }

        public CredentialCache? GetCredentialCache(string url, out bool ok)
        {
            ok = false;
            // Each early return leaves ok false and yields null: a blank url, a blank UserId or
            // Domain, or a password that cannot be decrypted.
            if (string.IsNullOrWhiteSpace(url)) return null;
            if (string.IsNullOrWhiteSpace(UserId) || string.IsNullOrWhiteSpace(Domain)) return null;
            string password = GetPassword(out bool okpass);
            if (!okpass) return null;
            CredentialCache credential = new CredentialCache();
            // Every type other than WindowsIntegrated, token types included, falls to the Basic
            // branch.
            if (IsIntegratedAuth)
            {
                NetworkCredential netCredential = new NetworkCredential(UserId, password, Domain);
                NetworkCredential ntlmCredential = new NetworkCredential(UserId, password, Domain);
                // The same user is registered under both Negotiate and NTLM for the url, so the
                // server's challenge can use either scheme; new Uri throws if url is not a valid
                // URI.
                credential.Add(new Uri(url), "Negotiate", netCredential);
                credential.Add(new Uri(url), "NTLM", ntlmCredential);
            }
            else
            {
                NetworkCredential basicNet = new NetworkCredential(UserId, password, Domain);
                credential.Add(new Uri(url), "Basic", basicNet);
            }
            ok = true;
            return credential;
        }

        public bool FetchBearerTokenStringDummy()
        {
            return true;
        }

        public bool FetchBearerTokenStringSync(bool reuse = false)
        {
            // With reuse set, a token already held is kept and no request is made.
            if (reuse && !string.IsNullOrEmpty(m_bearerToken))
                return true;

            bool status = false;
            bool res = false;
            AsyncAuthResult ar = new AsyncAuthResult();
            m_elapsedTime = 0;
            m_notifications = "";

            try
            {
                // The token cancels the Azure request once TimeoutSeconds pass.
                using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(TimeoutSeconds)))
                {
                    Task<bool>? task = null;

                switch (AuthenticationType)
                {
                    case AuthCode.AzureOidc:
                        task = AzureAuth.GetAccessTokenAsync(
                            AzureSettings,
                            ar,
                            Reinitialize,
                            ForceLogin,
                            WithBroker,
                            FormHandle,
                            cts.Token);
                        break;

                    case AuthCode.StandardOidc:
                        // The non-Azure types return at once here, leaving the token and last
                        // error as they were.
                        return false;

                    case AuthCode.GoogleOidc:
                        return false;

                    default:
                        // Non-token types clear any held token.
                        m_bearerToken = "";
                        return false;
                }
                    // Timed wait
                    status = _platform.WaitForTask(TimeoutSeconds,
                        task,
                        "'Get Access Token'",
                        out string _,
                        out m_elapsedTime);

                    // Read after the wait, so a request that completes in time delivers its
                    // boolean here.
                    res = task.Result;
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended to earlier errors instead of replacing them, and
                // the held token is left unchanged.
                appendNotification("GetTokenAsync Error: " + ex.Message);
                return false;
            }
            // Token available
            if (status && res && ar?.Result != null && !string.IsNullOrEmpty(ar.Result.AccessToken))
            {
                m_bearerToken = ar.Result.AccessToken;
                return true;
            }

            m_bearerToken = "";
            SetLastError(ar.Error);
            return false;
        }

        public async Task<bool> FetchBearerTokenString(bool reuse = false)
        {
            // maybe we don't have to refresh the token
            if (reuse && !string.IsNullOrEmpty(m_bearerToken))
                return true;

            // Disposed when the method returns; it cancels only the Azure request, since the
            // Keycloak call takes no token.
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(TimeoutSeconds));
            AsyncAuthResult authResult;

            try
            {
                authResult = new AsyncAuthResult();
                bool res = false;

                switch (AuthenticationType)
                {
                    case AuthCode.AzureOidc:
                        res = await AzureAuth.GetAccessTokenAsync(AzureSettings, authResult, Reinitialize, ForceLogin, WithBroker, FormHandle, cts.Token);
                        if (res && authResult?.Result != null && !string.IsNullOrEmpty(authResult.Result.AccessToken))
                        {
                            m_bearerToken = authResult.Result.AccessToken;
                            return true;
                        }
                        break;
                    case AuthCode.StandardOidc:
                        // This path reads AccessToken directly from the result object, unlike the
                        // Azure path, which reads it from Result.
                        res = await KeycloakFedAuth.GetAccessTokenAsync(StandardSettings, Reinitialize, authResult);
                        if (res && !string.IsNullOrEmpty(authResult.AccessToken))
                        {
                            m_bearerToken = authResult.AccessToken;
                            return true;
                        }
                        break;

                    case AuthCode.GoogleOidc:
                        // Falls through to the final check with res still false, which clears the
                        // token and records authResult.Error.
                        break;

                    default:
                        m_bearerToken = "";
                        break;
                }
                // Token available
                if (res && authResult?.Result != null && !string.IsNullOrEmpty(authResult.Result.AccessToken))
                {
                    m_bearerToken = authResult.Result.AccessToken;
                    return true;
                }

                m_bearerToken = "";
                SetLastError(authResult.Error);
                return false;
            }
            finally
            {}
        }


        public string GetLastError() =>
            m_lastErr;
        
        private void SetLastError(string err)
        {
            m_lastErr = err;
        }

        public string DisplayString(string delim = "\r\n")
        {
            StringBuilder sb = new StringBuilder();
            // Produces three lines, each ending in delim: name and mode, Domain\UserId, then the
            // certificate; a blank Name prints "--", and Name "dev" prints "'dev': ".
            sb.Append((string.IsNullOrWhiteSpace(Name) ? "--" : "'"+Name+"': "));
            sb.Append(IsIntegratedAuth ? "Windows Integrated Authentication" : "Basic Authentication");
            sb.Append(Kerberos ? "Kerberos" :  "Default(NTLM/Kerberos)");
            sb.Append(delim);
            if (IsIntegratedAuth) // preset but unused
                sb.Append("(preset-not used) ");
            sb.Append(Domain + "\\" + UserId);
            sb.Append(delim);
            sb.Append(UseCertificate ? "Client Certificate: "+GetCertificate()?.FriendlyName : "No Client Certificate");
            sb.Append(delim);
            return sb.ToString();
        }

        #region Serialization
        public string Serialize()
        {
            string savePassword = m_password;
            string res = "";
            try
            {
                // Blanking the field makes EncryptedPassword serialize as an empty string when the
                // password is not to be kept.
                if (!KeepPassword) m_password = "";
                // Every public property but FormHandle is written, including the token settings
                // objects and the encrypted password when KeepPassword is set.
                res = UtilString.Base64Encode( // serializes this-TalbeToAuth
                        JsonSerializer.Serialize(this)); 
            }
            catch (Exception ex)
            {
                // On failure the result stays an empty string and the logged text becomes the last
                // error.
                m_lastErr = OutputLog.PROCESS_EXCEPTION("Serializing authentication", ex);
            }
            finally
            {
                // Runs even if serialization throws, so the in-memory password is always restored.
                if (!KeepPassword) m_password = savePassword;
            }
            return res;
        }

        // make sure the certificate is available
        // base64input is json-Serialized TalbeToAuth
        // JsonSerializer.Deserialize<TalbeToAuth> will create a new instance 
        public static TalbeToAuth FromBase64Json(string base64input, out bool ok)
        {
            ok = false;
            TalbeToAuth auth = new TalbeToAuth("temp");
            try
            {
                // On a decode or JSON failure the "temp" instance is returned with ok false.
                auth = JsonSerializer.Deserialize<TalbeToAuth>(UtilString.Base64Decode(base64input));
                // will seup a new auth object..
                if (!string.IsNullOrWhiteSpace(auth.CertThumbPrint))
                {   // load client certificate
                    // A certificate that cannot be found only sets the last error on the loaded
                    // object.
                    X509Certificate2? cert = NetUtil.GetCertificateFromThumbprint(auth.CertThumbPrint, out ok);
                    if (ok)
                        auth.SetCertificate(cert);
                    else
                        auth.SetLastError("Unable to retrieve the last used client certificate saved as thumbprint.");
                }
                // Set after the certificate step, so ok reports only whether the profile itself
                // was read.
                ok = true;
            }
            catch (Exception ex)
            {
                _ = OutputLog.PROCESS_EXCEPTION("Unable to get authentication paramaters from settings", ex);
            }
            return auth;
        }
        #endregion

        #region Helpers
        private void appendNotification(string msg)
        {
            // The first message is stored as is and later ones follow a newline, so errors
            // accumulate until SetLastError replaces them.
            m_lastErr += m_lastErr.Length == 0 ? msg : Environment.NewLine + msg;
        }

        #endregion
    }
}
