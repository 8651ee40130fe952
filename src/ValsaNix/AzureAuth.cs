using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Broker;
using Microsoft.Identity.Client.Extensions.Msal;
using BRIVANIX;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ValsaNix
{
    public class AzureAuth
    {
        public static IPublicClientApplication ThisApplication { get; set; } = null;
        public static string Notifications { get; private set; } = string.Empty;
        private static double c_elapsedTime = 0;
        public static double ElapsedTime { get { return c_elapsedTime; } }

        /// <summary>
        /// Blocking wrapper: runs the async sign-in under a timeout and returns authResult.Status
        /// only when the wait succeeds. Errors go to Notifications, not to the caller.
        /// </summary>
        public static bool GetAccessToken(int timeoutSeconds, IPlatformService platform, Oauth2SettingsAzure config, AsyncAuthResult authResult, bool reinitialize, bool forceLogin, bool withBroker, nint formHandle)
        {
            bool retVal = false;
            c_elapsedTime = 0;
            try
            {
                using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds)))
                {
                    var task = GetAccessTokenAsync(config, authResult, reinitialize, forceLogin, withBroker, formHandle, cts.Token);
                    // Passes c_elapsedTime as out, so ElapsedTime is only updated by this call.
                    retVal = platform.WaitForTask(timeoutSeconds, task, "'Get Azure Access Token'", out string methodDetails, out c_elapsedTime);
                }
            } catch(Exception exc)
            {
                logNotify("AzureAuth.GetTokenAsync Error: " + exc.Message);
                return false;
            }
            if (retVal)
                return authResult.Status;
            else
                return false;
        }

        // Method to obtain an access token (can be used for Graph API or other secured resources)
        public static async Task<bool> GetAccessTokenAsync(Oauth2SettingsAzure config, AsyncAuthResult authResult, bool reinitialize, bool forceLogin, bool withBroker, nint formHandle, CancellationToken cancellationToken)
        {
            // ForceLogin or reinitialize drops every cached account and the application instance,
            // so the next sign-in cannot be silent.
            bool startOver = reinitialize || forceLogin;
            if (startOver && ThisApplication != null)
            {        
                // Enumerate over all accounts in the cache (there could be multiple if the user has logged in with different accounts)
                var cachedAccounts = (await ThisApplication.GetAccountsAsync()).ToList();

                // Loop to remove all accounts from the cache
                while (cachedAccounts.Any())
                {
                    await ThisApplication.RemoveAsync(cachedAccounts.First());
                    // Re-read the account list after each removal instead of iterating the stale
                    // list.
                    cachedAccounts = (await ThisApplication.GetAccountsAsync()).ToList();
                }
                ThisApplication = null;
            }

            clearNotifications();
            string authority = config.TenantId;
            string clientId = config.ClientId;
            string[] scopes = config.Scopes;
            // Without forceLogin the prompt is SelectAccount, so reinitialize alone changes only
            // whether the cache is cleared.
            Prompt promptMode = forceLogin ? Prompt.ForceLogin : Prompt.SelectAccount;

            if (startOver || ThisApplication == null)
            {
                if (withBroker)
                {
                    // Broker mode goes through the Windows sign-in broker; its redirect URI must
                    // follow this exact pattern with the client id.
                    BrokerOptions broker = new BrokerOptions(BrokerOptions.OperatingSystems.Windows);

                    ThisApplication = Microsoft.Identity.Client.Broker.BrokerExtension.WithBroker(
                        PublicClientApplicationBuilder.Create(clientId).WithAuthority(AzureCloudInstance.AzurePublic, tenant: authority, validateAuthority: true),
                        broker)
                    .WithParentActivityOrWindow(() => formHandle)
                    .WithRedirectUri($"ms-appx-web://microsoft.aad.brokerplugin/{clientId}")
                    .Build();
                }
                else
                {
                    ThisApplication = PublicClientApplicationBuilder.Create(clientId)
                    .WithAuthority(AzureCloudInstance.AzurePublic, tenant: authority, validateAuthority: true)
                    .WithDefaultRedirectUri()       // The redirect URI configured in Azure Portal Mobil and desktop applications
                    .Build();
                }
                // A new instance must get the persistent cache, or silent sign-in would find no
                // accounts after restart.
                configureTokenCache(ThisApplication);
            }

            // Check if there is already an account
            var accounts = (await ThisApplication.GetAccountsAsync()).ToList();
            AuthenticationResult result = null;
            // Only a silent attempt on the first cached account; other failures fall to the outer
            // catch and leave result null.
            if (!startOver && accounts.Any())
            {
                try {
                    // Attempt to get a token silently from the cache
                    result = await ThisApplication.AcquireTokenSilent(scopes, accounts.FirstOrDefault()).ExecuteAsync(cancellationToken);
                }
                catch (MsalUiRequiredException) {
                    // If silent token acquisition fails, acquire token interactively
                    try {
                        if (withBroker)
                            result = await ThisApplication.AcquireTokenInteractive(scopes)
                                .WithParentActivityOrWindow(() => formHandle)
                                .WithPrompt(promptMode)
                                .ExecuteAsync(cancellationToken);
                        else {
                            Form embeddedLoginForm = null;
                            // On cancel or timeout, close the login form on its UI thread; errors
                            // during close are swallowed because the form may already be gone.
                            using (cancellationToken.Register(() => {
                                    try {
                                        if (embeddedLoginForm != null && !embeddedLoginForm.IsDisposed) {
                                            embeddedLoginForm.Invoke(new Action(() => {
                                                embeddedLoginForm.Close();
                                            }));
                                        }
                                    } catch (Exception) { }
                                })) {
                                result = await ThisApplication.AcquireTokenInteractive(scopes)
                                .WithParentActivityOrWindow(() => formHandle)
                                .WithUseEmbeddedWebView(false)
                                .WithPrompt(promptMode)
                                .ExecuteAsync(cancellationToken);
                            }
                        }
                    }
                    catch (Exception exc) {
                        logNotify(exc.Message);
                        authResult.Status = false;
                    }
                } catch (Exception exc) {
                    logNotify(exc.Message);
                    authResult.Status = false;
                }
            }
            else
            {
                try {
                    Form embeddedLoginForm = null;
                    using (cancellationToken.Register(() => {
                        try {
                            if (embeddedLoginForm != null && !embeddedLoginForm.IsDisposed) {
                                embeddedLoginForm.Invoke(new Action(() => {
                                    embeddedLoginForm.Close();
                                }));
                            }
                        } catch (Exception) { }
                        })) {
                        // User interaction to authenticate
                        result = await ThisApplication.AcquireTokenInteractive(scopes)
                            .WithParentActivityOrWindow(formHandle)
                            .WithUseEmbeddedWebView(false)
                            .WithPrompt(promptMode)
                            .ExecuteAsync(cancellationToken);
                    }
                }
                catch (Exception exc) {
                    logNotify(exc.Message);
                    authResult.Status = false;
                }
            }
            authResult.Result = result;
            // Status is derived only from having a token, overwriting any earlier false set by the
            // catches.
            authResult.Status = authResult.Result != null;

            return authResult.Status;
        }
        /// <summary>
        /// Tries cached account first, then integrated Windows authentication; MSAL failures are
        /// swallowed, so nothing is printed on failure.
        /// </summary>
        public static async Task GetATokenForGraph(string clientId)
        {
            string[] scopes = { "user.read" };

            IPublicClientApplication app = PublicClientApplicationBuilder.Create(clientId)
            .WithDefaultRedirectUri()
            .Build();

            var accounts = await app.GetAccountsAsync();

            AuthenticationResult result = null;
            if (accounts.Any())
            {
                result = await app.AcquireTokenSilent(scopes, accounts.FirstOrDefault())
                .ExecuteAsync();
            }
            else
            {
                // Acquire the token silently
                try
                {
                    result = await app.AcquireTokenByIntegratedWindowsAuth(scopes)
                     .ExecuteAsync(CancellationToken.None);
                }
                catch (MsalUiRequiredException)
                {
                    // Handle MsalUiRequiredException
                }
                catch (MsalServiceException)
                {
                    // Handle MsalServiceException
                }
                catch (MsalClientException)
                {
                    // Handle general client exception
                }
            }

            if (result != null)
            {
                Console.WriteLine(result.Account.Username);
            }
        }

        #region util
        /// <summary>
        /// Configures a persistent file-based token cache in MSAL. A token cache stores tokens for accounts to allow for silent 
        /// refreshes. (An access token for an account is used to call a protected API. Once that access token 
        /// expires, MSAL uses the refresh token to get another access token silently.)
        /// </summary>
        static void configureTokenCache(IPublicClientApplication pca)
        {
            // Cache file lives in the per-user local application data folder, created if absent.
            string appFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TestAuthentication3");
            Directory.CreateDirectory(appFolder);
            var storageProps = new StorageCreationPropertiesBuilder(Path.Combine(appFolder, "msal_cache.bin"), appFolder).WithLinuxUnprotectedFile().Build();

            // This hooks up the cross-platform cache into MSAL
            var cacheHelper = MsalCacheHelper.CreateAsync(storageProps).Result;
            cacheHelper.RegisterCache(pca.UserTokenCache);
        }

        private static void logNotify(string msg)
        {
            // Joins messages with newlines and no leading separator.
            Notifications += Notifications.Length == 0 ? msg : Environment.NewLine + msg;
        }
        private static void clearNotifications()
        {
            Notifications = string.Empty;
        }
        #endregion
    }

    /// <summary>
    /// Result carries the Azure token; AccessToken carries the token from the standard provider
    /// path.
    /// </summary>
    public class AsyncAuthResult
    {
        public bool Status;
        public AuthenticationResult? Result;
        public string Error = "";
        public string AccessToken = "";
    }

    public class Oauth2SettingsAzure
    {
        public string ClientId { get; set; } = string.Empty;
        public string TenantId { get; set; } = string.Empty;
        public string Authority { get; set; } = string.Empty;
        public string[] Scopes { get; set; } = new string[0];

        public string SerializeToJson()
        {
            return System.Text.Json.JsonSerializer.Serialize(this);
        }

    }

    #region credential cache

    public class TokenCacheItem
    {
        public string? AccessToken { get; set; }
        public string? IdentityToken { get; set; }
        public string? RefreshToken { get; set; }
        public DateTime Expiration { get; set; }
    }

    /// <summary>
    /// Stores one token set encrypted with DPAPI for the current Windows user; only that user on
    /// that machine can decrypt it.
    /// </summary>
    public static class SecureTokenCache
    {
        private static readonly string CacheFilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "YourAppName",
            "token_cache.dat"
        );

        public static void SaveTokens(TokenCacheItem tokens)
        {
            string folder = Path.GetDirectoryName(CacheFilePath);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // Convert the TokenCacheItem object to a JSON string
            string json = System.Text.Json.JsonSerializer.Serialize(tokens);

            // Encrypt the JSON string using DPAPI
            byte[] encryptedTokens = System.Security.Cryptography.ProtectedData.Protect(
                System.Text.Encoding.UTF8.GetBytes(json),
                null, // Optional entropy
                System.Security.Cryptography.DataProtectionScope.CurrentUser // Can also use LocalMachine
            );

            // Write the encrypted bytes to the cache file
            File.WriteAllBytes(CacheFilePath, encryptedTokens);
        }


        public static TokenCacheItem LoadTokens()
        {
            // No file gives null without touching the cache.
            if (!File.Exists(CacheFilePath))
            {
                return null;
            }
            try
            {
                // Read the encrypted bytes from the cache file
                byte[] encryptedTokens = File.ReadAllBytes(CacheFilePath);

                // Decrypt the bytes using DPAPI
                byte[] decryptedTokens = System.Security.Cryptography.ProtectedData.Unprotect(
                    encryptedTokens,
                    null, // Optional entropy (must be the same as used for encryption)
                    System.Security.Cryptography.DataProtectionScope.CurrentUser // Must be the same as used for encryption
                );

                // Convert the decrypted bytes back to a string
                string json = System.Text.Encoding.UTF8.GetString(decryptedTokens);

                // Deserialize the JSON string to a TokenCacheItem object
                return System.Text.Json.JsonSerializer.Deserialize<TokenCacheItem>(json);
            }
            catch        // This could be due to change in machine or failure (e.g. battery) during write
            {
                // Handle exceptions (e.g., if decryption fails due to wrong machine/user)
                PurgeCache();
                return null;
            }
        }


        public static void PurgeCache()
        {
            if (File.Exists(CacheFilePath))
            {
                File.Delete(CacheFilePath);
            }
        }
    }
    #endregion
}
