/*
 * Checks the console logger's line format and the registry's staleness check. Log output is read
 * by temporarily redirecting Console.Out through a helper. The registry tests build one fixture in
 * which both services share an update day and the zip for "b" is a day older, then vary only the
 * requested directories.
 */
using System.Net;
using SelroRel;
using Xunit;

namespace TestAuthentication3.Tests;

public class OutputLogTests
{
    /// <summary>
    /// Restores the original writer in finally, so a throwing action cannot leave later tests
    /// writing into this StringWriter.
    /// </summary>
    private static string captured(Action write)
    {
        TextWriter original = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { write(); }
        finally { Console.SetOut(original); }
        return writer.ToString();
    }

    [Fact]
    public void Log_WritesTypeAndText()
    {
        Assert.Equal("[WARNING] disk low" + Environment.NewLine,
            captured(() => OutputLog.LOG("disk low", OutputLog.LOG_TYPE.WARNING)));
    }

    [Fact]
    public void LogNetStatus_PrintsTheStatusCode()
    {
        string returned = null;
        string line = captured(() => returned = OutputLog.LOG_NET_STATUS("fetch", new AsyncResponse { StatusCode = HttpStatusCode.NotFound }));

        Assert.Equal(" fetch (Status Code: NotFound)" + Environment.NewLine, line);
        Assert.Equal("fetch", returned);
    }
}

public class ApiRegistryInfoTests
{
    private static readonly DateTime s_day = new DateTime(2026, 1, 10);

    /// <summary>
    /// The dictionary entries use collection initializers, which add to the dictionaries
    /// ApiRegistryInfo already holds instead of assigning new ones.
    /// </summary>
    private static ApiRegistryInfo registry(params string[] requested) => new ApiRegistryInfo
    {
        RegistryRoot = @"C:\reg\",
        RequestedDataDirectories = requested.ToList(),
        LatestServiceUpdate = { ["a"] = s_day, ["b"] = s_day },
        ZipFilesUpdate = { ["a"] = s_day, ["b"] = s_day.AddDays(-1) }
    };

    [Fact]
    public void NoDirectoriesConfigured()
    {
        Assert.True(new ApiRegistryInfo().AttentionNeeded(out var zips, out var errs));
        Assert.Empty(zips);
        Assert.Equal(new[] { "No Gateway Directories Configured!" }, errs);
    }

    [Fact]
    public void SubdirectoryMissing()
    {
        // "c" has no entry in either dictionary; the expected path joins the root, "data" and the
        // name.
        Assert.True(registry("a", "c").AttentionNeeded(out var zips, out var errs));
        Assert.Empty(zips);
        Assert.Equal(new[] { @"Subdirectory missing: C:\reg\data\c" }, errs);
    }

    [Fact]
    public void ZipOlderThanServiceUpdate()
    {
        // Only "b" is reported: its zip date is s_day minus one day, behind its service date,
        // while "a" matches.
        Assert.True(registry("a", "b").AttentionNeeded(out var zips, out var errs));
        Assert.Equal(new[] { "b" }, zips);
        Assert.Empty(errs);
    }

    [Fact]
    public void AllUpToDate()
    {
        Assert.False(registry("a").AttentionNeeded(out var zips, out var errs));
        Assert.Empty(zips);
        Assert.Empty(errs);
    }
}
