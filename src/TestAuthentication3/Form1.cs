/*
 * A form for trying HTTP requests by hand. The constructor and Load fill the sign-in and
 * certificate choices. Each Send click turns the controls into a TalbeToAuth and a UserRequest,
 * fetches an Azure token first when that sign-in is chosen, makes one Util call picked by the file
 * and method flags, and writes the AsyncResponse into the result box.
 */
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using SelroRel;
using ValsaNix;

namespace TestAuthentication3
{
    public partial class Form1 : Form
    {
        private readonly AppLandscape m_landscape;
        /// <summary>
        /// Maps display text to certificate: the keys are what cmbCertificate lists after "(none)",
        /// and each click looks the selected text up here.
        /// </summary>
        private Dictionary<string, X509Certificate2> m_certificates = new();

        public Form1(AppLandscape landscape)
        {
            m_landscape = landscape;
            InitializeComponent();
            // InitializeComponent must run first because it creates cmbAuthType; binding the enum
            // values makes SelectedItem an AuthCode, which the click casts back.
            cmbAuthType.DataSource = Enum.GetValues(typeof(AuthCode));
            cmbAuthType.SelectedItem = AuthCode.WindowsIntegrated;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            txtResult.Text = Program.DpiVal;
            m_certificates = Util.AllEligibleClientCertificates(" | ");
            // "(none)" goes in at index 0 and is selected, so by default no certificate is set on
            // a click unless some dictionary key equals that text.
            cmbCertificate.Items.Add("(none)");
            cmbCertificate.Items.AddRange(m_certificates.Keys.ToArray());
            cmbCertificate.SelectedIndex = 0;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            var auth = new TalbeToAuth
            {
                AuthenticationType = (AuthCode)cmbAuthType.SelectedItem,
                Domain = txtDomain.Text,
                UserId = txtUserId.Text,
                PreAuthenticate = chkPreAuthenticate.Checked
            };
            auth.SetPassword(txtPassword.Text);
            if (m_certificates.TryGetValue(cmbCertificate.Text, out X509Certificate2 cert))
                auth.SetCertificate(cert);

            var request = new UserRequest
            {
                IsFile = chkIsFile.Checked,
                UseAPI = chkUseApi.Checked,
                IsDownload = rbDownload.Checked,
                Method = cmbMethod.Text,
                UseQueryWithPostFile = chkUseQueryWithPostFile.Checked
            };

            string notifications = "";
            if (auth.AuthenticationType == AuthCode.AzureOpenConnect)
            {
                // Scopes are split on spaces with empty entries dropped: "user.read  mail.read"
                // gives two scopes, and an empty box gives none.
                var config = new Oauth2SettingsAzure
                {
                    ClientId = txtClientId.Text,
                    TenantId = txtTenantId.Text,
                    Scopes = txtScopes.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                };
                var authResult = new AsyncAuthResult();
                // On failure the notifications are kept to open the result text, and the request
                // is still sent with no bearer token set.
                if (AzureAuth.GetAccessToken(40, m_landscape.Platform, config, authResult, false, false, false, Handle))
                    auth.SetBearerTokenString(authResult.Result.AccessToken);
                else
                    notifications = AzureAuth.Notifications + Environment.NewLine;
            }

            var returnStatus = new AsyncResponse();
            string url = txtUrl.Text;
            string body = txtBody.Text;
            string filePath = txtFilePath.Text;
            if (!request.IsFile)
            {
                // For non-file requests, PROPFIND takes the no-body overload when the body box is
                // empty and GET passes the body along. Because cmbMethod is editable, any other
                // text becomes an HttpMethod for SendRequest.
                if (request.Method.Equals("PROPFIND", StringComparison.OrdinalIgnoreCase))
                {
                    if (body.Length == 0)
                        Util.Propfind(url, auth, returnStatus);
                    else
                        Util.Propfind(url, body, auth, returnStatus);
                }
                else if (request.Method.Equals("GET", StringComparison.OrdinalIgnoreCase))
                    Util.Get(url, body, auth, returnStatus);
                else
                    Util.SendRequest(url, body, new HttpMethod(request.Method), auth, returnStatus);
            }
            else if (request.IsDownload)
            {
                if (request.UseAPI)
                    Util.DownloadFileAPI(url, filePath, auth, returnStatus);
                else
                    Util.DownloadFile(url, filePath, auth, returnStatus);
            }
            else
            {
                // The body goes along as the upload parameter only when "Param with upload" is
                // checked, which is the default; the non-API upload takes no body.
                if (request.UseAPI)
                    Util.UploadFileAPI(url, filePath, auth, returnStatus, request.UseQueryWithPostFile ? body : null);
                else
                    Util.UploadFile(url, filePath, auth, returnStatus);
            }

            txtResult.Text = notifications +
                "Status: " + returnStatus.Status + Environment.NewLine +
                "StatusCode: " + returnStatus.StatusCode + Environment.NewLine +
                "Error: " + returnStatus.Error + Environment.NewLine +
                "Response: " + returnStatus.Response;
        }
    }
}
