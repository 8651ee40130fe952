/*
 * Exercises the authentication settings object: how clearing IntegratedAuth changes the type,
 * which fields Clone carries over, and when GetCredentialCache refuses or builds a cache. Each
 * test builds fresh instances through object initializers, so property order inside an initializer
 * matters.
 */
using Xunit;

namespace TestAuthentication3.Tests;

public class TalbeToAuthTests
{
    [Fact]
    public void IntegratedAuthFalse_MovesOnlyIntegratedToBasic()
    {
        var integrated = new TalbeToAuth { IntegratedAuth = false };
        // AuthenticationType is assigned before IntegratedAuth here, so this shows that clearing
        // IntegratedAuth leaves an explicit non-integrated type alone.
        var azure = new TalbeToAuth { AuthenticationType = AuthCode.AzureOpenConnect, IntegratedAuth = false };

        Assert.Equal(AuthCode.Basic, integrated.AuthenticationType);
        Assert.Equal(AuthCode.AzureOpenConnect, azure.AuthenticationType);
    }

    [Fact]
    public void Clone_KeepsTypeKerberosAndPreAuthenticate()
    {
        var saml = new TalbeToAuth("saml") { AuthenticationType = AuthCode.SAML, Kerberos = true, PreAuthenticate = false };

        var clone = saml.Clone();

        Assert.Equal(AuthCode.SAML, clone.AuthenticationType);
        Assert.True(clone.Kerberos);
        Assert.False(clone.PreAuthenticate);
    }

    [Fact]
    public void GetCredentialCache_RefusesIntegratedBlankUrlAndBlankDomain()
    {
        // Each instance lacks one requirement: the first keeps the default type, the second gets a
        // blank URL, the third has no Domain; all three must return null and report false.
        var integrated = new TalbeToAuth { Domain = "corp", UserId = "alice" };
        var basic = new TalbeToAuth { AuthenticationType = AuthCode.Basic, Domain = "corp", UserId = "alice" };
        var noDomain = new TalbeToAuth { AuthenticationType = AuthCode.Basic, UserId = "alice" };

        Assert.Null(integrated.GetCredentialCache("http://localhost/", out bool ok1));
        Assert.Null(basic.GetCredentialCache(" ", out bool ok2));
        Assert.Null(noDomain.GetCredentialCache("http://localhost/", out bool ok3));
        Assert.False(ok1 || ok2 || ok3);
    }

    [Fact]
    public void GetCredentialCache_AnswersBasicChallengesForTheUrl()
    {
        var auth = new TalbeToAuth { AuthenticationType = AuthCode.Basic, Domain = "corp", UserId = "alice" };
        auth.SetPassword("secret");

        // CredentialCache matches by URI prefix and scheme, so a file under /dav/ gets the Basic
        // credential, while NTLM or a path outside the prefix gets null.
        var cache = auth.GetCredentialCache("http://localhost/dav/", out bool ok);

        Assert.True(ok);
        var credential = cache.GetCredential(new Uri("http://localhost/dav/file.txt"), "Basic");
        Assert.Equal(new[] { "corp", "alice", "secret" }, new[] { credential.Domain, credential.UserName, credential.Password });
        Assert.Null(cache.GetCredential(new Uri("http://localhost/dav/file.txt"), "NTLM"));
        Assert.Null(cache.GetCredential(new Uri("http://localhost/other/"), "Basic"));
    }
}
