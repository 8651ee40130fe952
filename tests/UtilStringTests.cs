/*
 * Pins down the string helpers' observable results: Levenshtein scores and ranking, whitespace
 * handling, file-name cleaning, Base64, truncation, email checks, camel-case splitting and
 * first-difference search. Each assertion is a worked example of the expected contract.
 */
using SelroRel;
using Xunit;

namespace TestAuthentication3.Tests;

public class UtilStringTests
{
    [Fact]
    public void LevenshteinDistance_IsAPercentageOfTheLongerString()
    {
        Assert.Equal(0, UtilString.LevenshteinDistance("kitten", "kitten"));
        // The distance is a percentage of the longer length: "kitten" to "sitting" takes 3 edits
        // over 7 characters, 42.8, reported as 42; an empty side gives 100 unless both are empty.
        Assert.Equal(42, UtilString.LevenshteinDistance("kitten", "sitting"));
        Assert.Equal(100, UtilString.LevenshteinDistance("", "abc"));
        Assert.Equal(100, UtilString.LevenshteinDistance("abc", ""));
        Assert.Equal(0, UtilString.LevenshteinDistance("", ""));
    }

    [Fact]
    public void GetSimilarLevenshtein_AllOverloadsSortClosestFirst()
    {
        var bucket = new List<string> { "zzzzz", "apply", "apple" };

        // Results are (bucket index, distance) pairs, closest first: "apple" scores 0 at index 2,
        // "apply" 20 at index 1. The tuple overload adds the tuple's third value, here index times
        // 10, as the third item.
        var fromList = UtilString.GetSimilarLevenshtein("apple", bucket, 2);
        var fromArray = UtilString.GetSimilarLevenshtein("apple", bucket.ToArray(), 2);
        var fromTuples = UtilString.GetSimilarLevenshtein("apple",
            bucket.Select((s, i) => Tuple.Create(s, "", i * 10)).ToArray(), 2);

        var expected = new[] { Tuple.Create(2, 0), Tuple.Create(1, 20) };
        Assert.Equal(expected, fromList);
        Assert.Equal(expected, fromArray);
        Assert.Equal(new[] { Tuple.Create(2, 0, 20), Tuple.Create(1, 20, 10) }, fromTuples);
    }

    [Fact]
    public void GetSimilarLevenshtein_CountBeyondTheBucket()
    {
        var bucket = new[] { "apple", "apply" };

        // Asking for more matches than the bucket holds: the tuple overload returns both entries,
        // while the list overload throws an ArgumentException.
        Assert.Equal(2, UtilString.GetSimilarLevenshtein("apple", bucket.Select(s => Tuple.Create(s, "", 0)).ToArray(), 5).Count);
        Assert.ThrowsAny<ArgumentException>(() => UtilString.GetSimilarLevenshtein("apple", bucket.ToList(), 5));
    }

    [Fact]
    public void GetSimilarLevenshteinLimited_KeepsBucketOrderWithinTheLimit()
    {
        var bucket = new List<string> { "apply", "", "zzzzz", "apple" };

        // With a limit of 20 only "apply" (20) and "apple" (0) qualify; the empty string and
        // "zzzzz" score 100. Results stay in bucket order, not sorted by distance.
        var found = UtilString.GetSimilarLevenshteinLimited("apple", bucket, 20);

        Assert.Equal(new[] { Tuple.Create(0, 20), Tuple.Create(3, 0) }, found);
    }

    [Fact]
    public void Whitespace_NormalizedAndRemoved()
    {
        // Leading whitespace disappears, inner and trailing runs each collapse to one space, and
        // null becomes empty.
        Assert.Equal("a b ", UtilString.NormalizeWhiteSpace("  a \t\r\n b  "));
        Assert.Equal("", UtilString.NormalizeWhiteSpace(null));
        Assert.Equal("abc", UtilString.RemoveWhitespace(" a b\tc\n"));
    }

    [Fact]
    public void ToSignificant_LowercasesAndRemovesFirstOccurrenceOfEachExclude()
    {
        // Lowercasing comes first, so "THE" matches "the"; only the first occurrence is removed,
        // leaving a leading space and the final "the".
        Assert.Equal(" big cat the", UtilString.ToSignificant("The Big Cat the", new List<string> { "THE" }));
    }

    [Fact]
    public void FileNames_InvalidCharactersReplacedOrRefused()
    {
        Assert.Equal("a_b_c_d_e", UtilString.AsFileName("a b&c=d/e"));
        Assert.True(UtilString.IsValidName("a<b>"));
        Assert.False(UtilString.IsValidName("a/b"));
        Assert.False(UtilString.IsValidName(" "));
    }

    [Fact]
    public void Base64_RoundTripsAndBadInputDecodesToEmpty()
    {
        Assert.Equal("héllo wörld", UtilString.Base64Decode(UtilString.Base64Encode("héllo wörld")));
        Assert.Equal("", UtilString.Base64Encode("  "));
        Assert.Equal("", UtilString.Base64Decode("not base64!"));
    }

    [Fact]
    public void UpTo_CutsOnlyPastLimitPlusFour()
    {
        Assert.Equal("", UtilString.UpTo(null, 10));
        // With limit 10, a 14-character string is kept whole, while a 15-character one is cut to
        // 10 characters plus "...".
        Assert.Equal("12345678901234", UtilString.UpTo("12345678901234", 10));
        Assert.Equal("1234567890...", UtilString.UpTo("123456789012345", 10));
    }

    [Fact]
    public void IsValidEmail_AcceptsAddressesOnly()
    {
        Assert.True(UtilString.IsValidEmail("ann@example.com"));
        Assert.False(UtilString.IsValidEmail("ann@example.com."));
        Assert.False(UtilString.IsValidEmail("not an address"));
        Assert.False(UtilString.IsValidEmail("Ann <ann@example.com>"));
    }

    [Fact]
    public void SeparateCamelCase_InsertsNoBreakSpaceBeforeInnerCapitals()
    {
        Assert.Equal("Hello\u00A0World\u00A0X", UtilString.SeparateCamelCase("HelloWorldX"));
    }

    [Fact]
    public void GetFirstDiffIndex_DiffersPrefixOrNull()
    {
        Assert.Equal(2, UtilString.GetFirstDiffIndex("abc", "abd"));
        Assert.Equal(2, UtilString.GetFirstDiffIndex("ab", "abc"));
        // Passing true turns the prefix case into -1 instead of the shorter string's length.
        Assert.Equal(-1, UtilString.GetFirstDiffIndex("ab", "abc", true));
        Assert.Equal(-1, UtilString.GetFirstDiffIndex(null, "abc"));
    }
}
