/*
 * Holds the options of one request as settable properties; IsDownload and IsUpload share one flag,
 * and both read false unless IsFile is true.
 */
using Duende.IdentityModel.OidcClient;

namespace TestAuthentication3
{
    public class UserRequest
    {
        public bool IsFile { get; set; }
        public bool UseAPI { get; set; }

        private bool m_isDownload = false;
        /// <summary>
        /// Setting IsUpload to true stores false in this flag, so while IsFile is true exactly one
        /// of IsDownload and IsUpload is true.
        /// </summary>
        public bool IsDownload { get => m_isDownload && IsFile; set { m_isDownload = value; } }
        public bool IsUpload { get => !m_isDownload && IsFile; set { m_isDownload = !value; } }

        public string Method { get; set; } = "";
        public bool UseQueryWithPostFile { get; set; } = true;
    }
}
