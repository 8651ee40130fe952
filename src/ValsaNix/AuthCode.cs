/*
 * Lists authentication kinds with explicit integer values; NotSpecified is zero, which is the
 * default value of the enum.
 */
using Duende.IdentityModel.OidcClient.Browser;

namespace ValsaNix
{
    public enum AuthCode { NotSpecified = 0, Basic = 10, Anonymus = 11, Own = 12, WindowsIntegrated = 13, AzureOidc = 14, StandardOidc = 15, GoogleOidc = 16 };
}
