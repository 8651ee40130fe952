/*
 * Checks the WinForms platform service's task waiting and the secure token cache. WaitForTask
 * reports success, an error text and the elapsed time for tasks already done, faulted or finishing
 * during the wait. The cache test saves, reloads and purges one token set in that order.
 */
using BrineMex;
using ValsaNix;
using Xunit;

namespace TestAuthentication3.Tests;

public class WinFormsPlatformServiceTests
{
    private readonly WinFormsPlatformService m_platform = new();

    [Fact]
    public void WaitForTask_AlreadyFinished()
    {
        Assert.True(m_platform.WaitForTask(5, Task.FromResult(true), "done", out string error, out double elapsed));
        Assert.Equal("", error);
        // A task completed before the call costs no measured wait.
        Assert.Equal(0, elapsed);
    }

    [Fact]
    public void WaitForTask_FaultNamesTheTask()
    {
        var faulted = Task.FromException<bool>(new InvalidOperationException("boom"));

        Assert.False(m_platform.WaitForTask(5, faulted, "'Lookup'", out string error, out _));
        // The error text is the given task name followed by " error: " and the exception message.
        Assert.Equal("'Lookup' error: boom", error);
    }

    [Fact]
    public void WaitForTask_FinishesWhileWaiting()
    {
        var later = Task.Run(async () => { await Task.Delay(200); return true; });

        Assert.True(m_platform.WaitForTask(5, later, "later", out string error, out double elapsed));
        Assert.Equal("", error);
        Assert.True(elapsed > 0);
    }

    [Fact]
    public void WaitForTaskUnsafe_IgnoresTheTaskValue()
    {
        // The Unsafe variant succeeds even though the task's result is false.
        Assert.True(m_platform.WaitForTaskUnsafe(5, Task.FromResult(false), "value", out string error));
        Assert.Equal("", error);
    }
}

public class SecureTokenCacheTests
{
    [Fact]
    public void SaveLoadAndPurge_RoundTrip()
    {
        var tokens = new TokenCacheItem { AccessToken = "access", IdentityToken = "id", RefreshToken = "refresh", Expiration = new DateTime(2027, 1, 1) };

        SecureTokenCache.SaveTokens(tokens);
        TokenCacheItem loaded = SecureTokenCache.LoadTokens();
        // SecureTokenCache is used statically, so purging restores the empty state that the final
        // null assertion expects.
        SecureTokenCache.PurgeCache();

        Assert.Equal(new object[] { "access", "id", "refresh", new DateTime(2027, 1, 1) },
            new object[] { loaded.AccessToken, loaded.IdentityToken, loaded.RefreshToken, loaded.Expiration });
        Assert.Null(SecureTokenCache.LoadTokens());
    }
}
