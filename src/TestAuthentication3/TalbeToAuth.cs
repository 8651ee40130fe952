/*
 * Holds one named set of authentication settings: the mode, user, domain, password, client
 * certificate and bearer token. It can also turn the user and password into a Basic credential
 * cache for one URL. Util's request helpers read an instance in three ways: the mode picks how the
 * handler authenticates, the certificate is attached to the handler, and the token becomes the
 * Authorization header. Clone copies every setting into a new instance, and the copy shares the
 * same certificate object and token string.
 */
using System;
using Microsoft.Identity.Client;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Security.Cryptography;
using System.Text.Json;

namespace TestAuthentication3
{
    public class TalbeToAuth
    {
        private X509Certificate2? m_certificate = null;
        private string? m_bearerTokenString = null;

        public TalbeToAuth() {}
        public TalbeToAuth(string name)
        {
            this.Name = name;
        }

        public TalbeToAuth Clone()
        {
            // The constructor sets Name, then copyFrom overwrites every setting, Name included,
            // from the source.
            return new TalbeToAuth(Name).copyFrom(this);
        }

        private TalbeToAuth copyFrom(TalbeToAuth other)
        {
            Name = other.Name;
            AuthenticationType = other.AuthenticationType;
            Kerberos = other.Kerberos;
            PreAuthenticate = other.PreAuthenticate;
            Domain = other.Domain;
            UserId = other.UserId;
            EncryptedPassword = other.EncryptedPassword;
            KeepPassword = other.KeepPassword;
            CertThumbPrint = other.CertThumbPrint;
            // Only the X509Certificate2 reference is copied, so both instances hold the same
            // certificate object, and disposing it through one affects the other.
            m_certificate = other.GetCertificate();
            m_bearerTokenString = other.m_bearerTokenString;
            return this;
        }

        public bool IsIntegratedAuthentication()
        {
            return AuthenticationType == AuthCode.WindowsIntegrated;
        }
        /// <summary>
        /// Setting true always switches to WindowsIntegrated. Setting false changes the mode only
        /// when it is currently WindowsIntegrated, which then becomes Basic. For example, with Own,
        /// setting false leaves Own in place.
        /// </summary>
        public bool IntegratedAuth
        {
            get
            {
                return AuthenticationType == AuthCode.WindowsIntegrated;
            }
            set
            {
                if (value)
                {
                    AuthenticationType = AuthCode.WindowsIntegrated;
                }
                else
                {
                    if (AuthenticationType == AuthCode.WindowsIntegrated)
                    {
                        AuthenticationType = AuthCode.Basic;
                    }
                }
            }
        }

        /// <summary>
        /// True only after SetCertificate or a copy supplied a certificate object; setting
        /// CertThumbPrint alone loads nothing.
        /// </summary>
        public bool UseCertificate
        {
            get
            {
                return m_certificate != null;
            }
        }
        public bool Kerberos { get; set; } = false;

        public bool PreAuthenticate { get; set; } = true;
        private string m_password = "";
        private string m_thumbprint = "";
        private string m_lastErr = "";
        public string Name { get; set; } = "";
        public string Domain { get; set; } = "";
        public string UserId { get; set; } = "";
        /// <summary>
        /// Shares m_password with SetPassword and GetPassword, so the string is stored and returned
        /// exactly as given.
        /// </summary>
        public string EncryptedPassword { get => m_password; set => m_password = value; }
        public bool KeepPassword { get; set; } = false;

        public string CertThumbPrint { get => m_thumbprint; set => m_thumbprint = value; }

        /// <summary>
        /// Defaults to WindowsIntegrated, so a fresh instance makes Util.prepareHandler send the
        /// current user's default credentials.
        /// </summary>
        public AuthCode AuthenticationType { get; set; } = AuthCode.WindowsIntegrated;
        public bool SetPassword(string passw)
        {
            m_password = passw;
            return true;
        }
        public string GetPassword(out bool ok)
        {
            ok = true;
            return m_password;
        }
        public void SetBearerTokenString(string token)
        {
            m_bearerTokenString = token;
        }
        public string? GetBearerTokenString()
        {
            return m_bearerTokenString;
        }

        public string GetLastError()
        {
            return m_lastErr;
        }
        private void SetLastError(string err)
        {
            m_lastErr = err;
        }

        /// <summary>
        /// Keeps CertThumbPrint in step with the certificate. Assigning CertThumbPrint directly
        /// does not change m_certificate.
        /// </summary>
        public void SetCertificate(X509Certificate2 cert)
        {
            m_certificate = cert;
            m_thumbprint = cert.Thumbprint;
        }
        public X509Certificate2? GetCertificate()
        {
            return m_certificate;
        }
        public CredentialCache? GetCredentialCache(string url, out bool ok)
        {
            ok = false;
            if (IntegratedAuth)
            {
                return null;
            }
            if (string.IsNullOrWhiteSpace(url))
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(UserId) || string.IsNullOrWhiteSpace(Domain))
            {
                return null;
            }
            string passw = GetPassword(out bool pwOk);
            if (!pwOk)
            {
                return null;
            }

            CredentialCache cc = new CredentialCache();
            NetworkCredential networkCredential = new NetworkCredential(UserId, passw, Domain);
            cc.Add(new Uri(url), "Basic", networkCredential);
            ok = true;
            return cc;
        }
    }
    /// <summary>
    /// The values are fixed explicitly. Util.prepareHandler treats Own like Basic, refuses SAML,
    /// and gives Anonymus no credentials.
    /// </summary>
    public enum AuthCode
    {
        Basic = 0,
        Anonymus = 1,
        Own = 2,
        WindowsIntegrated = 3,
        SAML = 4,
        AzureOpenConnect = 5,
        GoogleOpenConnect = 6
    }
}
