/*
 * String utilities: an edit distance scaled to 0–100 and several ranking helpers built on it, plus
 * whitespace cleanup, file-name sanitizing and checking, Base64 with error logging, and small
 * formatting helpers. Every ranking helper calls LevenshteinDistance once per bucket item and
 * compares on that percentage score. Two static fields are shared: IsValidName fills the
 * invalid-character cache on first use, and SeparateCamelCase inserts the separator string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Policy;
using System.IO;
using System.Text.RegularExpressions;

namespace SelroRel
{
    public class UtilString
    {
        /// <summary>
        /// Built on the first IsValidName call and reused afterwards. Concurrent first calls may
        /// each build it, but they produce the same contents.
        /// </summary>
        static char[] c_invalidNameChars = null;
        /// <summary>
        /// A single no-break space (U+00A0), which SeparateCamelCase inserts between words.
        /// </summary>
        static string c_sepString = new string(new char[1] { '\u00A0' });

        private static int minimum(int a, int b, int c)
        {
            int min = a;
            if (b < min) min = b;
            if (c < min) min = c;
            return min;
        }

        /// <summary>
        /// Returns the edit count as a percentage of the longer string's length, so 0 means
        /// identical and 100 means nothing in common. For example, "kitten" against "sitting" takes
        /// 3 edits, and 300/7 gives 42 by integer division. A null argument throws at the Length
        /// reads.
        /// </summary>
        public static int LevenshteinDistance(string sNew, string sOld)
        {
            int[,] d;
            int lenNew = sNew.Length;
            int lenOld = sOld.Length;

            if (Math.Max(sNew.Length, sOld.Length) > Math.Pow(2, 31))
                throw (new Exception("\nMaximum string length in Levenshtein.LD is " + Math.Pow(2, 31) + ".\nYours is " + Math.Max(sNew.Length, sOld.Length) + "."));

            // An empty string against a non-empty one gives 100; both empty gives 0, which also
            // avoids dividing by zero below.
            if (lenNew == 0)
                return lenOld == 0 ? 0 : 100;

            if (lenOld == 0)
                return 100;

            d = new int[lenNew + 1, lenOld + 1];

            // First column and first row: turning a prefix into an empty string costs its length.
            for (int i = 0; i <= lenNew; i++)
                d[i, 0] = i;

            for (int j = 0; j <= lenOld; j++)
                d[0, j] = j;

            for (int i = 1; i <= lenNew; i++)
            {
                char s1 = sNew[i - 1];
                for (int j = 1; j <= lenOld; j++)
                {
                    char s2 = sOld[j - 1];
                    int cost = s1 == s2 ? 0 : 1;

                    // The three candidates are deletion, insertion and substitution, where
                    // substitution is free when the characters match.
                    d[i, j] = minimum(
                                d[i - 1, j] + 1,
                                d[i, j - 1] + 1,
                                d[i - 1, j - 1] + cost);
                }
            }

            // length of longer string
            int iLen = Math.Max(lenNew, lenOld);
            // The distance never exceeds the longer length, so the result stays within 0..100.
            return 100 * d[lenNew, lenOld] / iLen;
        }

        /// <summary>
        /// maxDistance uses the same 0–100 scale. The result holds (index, score) pairs in bucket
        /// order, unsorted. The argument order to LevenshteinDistance has no effect because the
        /// distance is symmetric.
        /// </summary>
        public static List<Tuple<int, int>> GetSimilarLevenshteinLimited(string toFind, List<string> bucket, int maxDistance)
        {
            List<Tuple<int, int>> retValues = new List<Tuple<int, int>>(bucket.Count);
            for (int i = 0; i < bucket.Count; i++)
            {
                int w = LevenshteinDistance(bucket[i], toFind);
                if (w <= maxDistance)
                {
                    Tuple<int, int> tupItem = new Tuple<int, int>(i, w);
                    retValues.Add(tupItem);
                }
            }
            return retValues;
        }

        /// <summary>
        /// Scores every item, sorts them closest first and returns the first outputCnt. GetRange
        /// throws when outputCnt exceeds bucket.Count. List.Sort is not stable, so items with equal
        /// scores may come back in any order.
        /// </summary>
        public static List<Tuple<int, int>> GetSimilarLevenshtein(string toFind, List<string> bucket, int outputCnt)
        {
            List<Tuple<int, int>> retValues = new List<Tuple<int, int>>(bucket.Count);
            for (int i = 0; i < bucket.Count; i++)
            {
                int w = LevenshteinDistance(bucket[i], toFind);
                Tuple<int, int> tupItem = new Tuple<int, int>(i, w);
                retValues.Add(tupItem);
            }
            // Sorted ascending, closest first.
            retValues.Sort(delegate (Tuple<int, int> p1, Tuple<int, int> p2)
            {
                return p1.Item2.CompareTo(p2.Item2);
            });
            return retValues.GetRange(0, outputCnt);
        }

        /// <summary>
        /// Same ranking as the list overload, with the same throw when outputCnt exceeds
        /// bucket.Length.
        /// </summary>
        public static List<Tuple<int, int>> GetSimilarLevenshtein(string toFind, string[] bucket, int outputCnt)
        {
            List<Tuple<int, int>> retValues = new List<Tuple<int, int>>(bucket.Length);
            for (int i = 0; i < bucket.Length; i++)
            {
                int w = LevenshteinDistance(bucket[i], toFind);
                Tuple<int, int> tupItem = new Tuple<int, int>(i, w);
                retValues.Add(tupItem);
            }
            retValues.Sort(delegate (Tuple<int, int> p1, Tuple<int, int> p2)
            {
                return p1.Item2.CompareTo(p2.Item2);
            });
            return retValues.GetRange(0, outputCnt);
        }

        /// <summary>
        /// Compares only Item1 of each entry and copies its Item3 into the result's third slot. The
        /// count check caps the result instead of throwing when outputCnt is larger than the
        /// bucket.
        /// </summary>
        public static List<Tuple<int, int, int>> GetSimilarLevenshtein(string toFind, Tuple<string, string, int>[] bucket, int outputCnt)
        {
            List<Tuple<int, int, int>> retValues = new List<Tuple<int, int, int>>(bucket.Length);
            for (int i = 0; i < bucket.Length; i++)
            {
                int w = LevenshteinDistance(bucket[i].Item1, toFind);
                Tuple<int, int, int> tupItem = new Tuple<int, int, int>(i, w, bucket[i].Item3);
                retValues.Add(tupItem);
            }
            retValues.Sort(delegate (Tuple<int, int, int> x, Tuple<int, int, int> y)
            {
                return x.Item2.CompareTo(y.Item2);
            });
            if (retValues.Count > outputCnt)
                return retValues.GetRange(0, outputCnt);
            else
                return retValues;
        }

        /// <summary>
        /// Collapses each run of whitespace into one space and drops leading whitespace. A trailing
        /// run still leaves one space, so "  a \t b  " becomes "a b ". Null or empty input returns
        /// empty.
        /// </summary>
        public static string NormalizeWhiteSpace(string input)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;

            int current = 0;
            var output = new char[input.Length];
            var skipped = false;

            foreach (var c in input.ToCharArray())
            {
                if (char.IsWhiteSpace(c))
                {
                    if (!skipped)
                    {
                        if (current > 0)
                            output[current++] = ' ';
                        skipped = true;
                    }
                }
                else
                {
                    skipped = false;
                    output[current++] = c;
                }
            }

            return new string(output, 0, current);
        }
        /// <summary>
        /// Drops every whitespace character. Unlike NormalizeWhiteSpace, a null input throws here.
        /// </summary>
        public static string RemoveWhitespace(string input)
        {
            var outputIndex = 0;
            var inputLength = input.Length;
            var output = new char[inputLength];
            for (var i = 0; i < inputLength; i++)
            {
                var c = input[i];
                if (!char.IsWhiteSpace(c))
                {
                    output[outputIndex] = c;
                    outputIndex++;
                }
            }
            return new string(output, 0, outputIndex);
        }
        /// <summary>
        /// Lowercases the input, then removes only the first occurrence of each exclude, in list
        /// order. The match ignores case, so "The Big Cat" with exclude "the " gives "big cat". A
        /// removal can join text into a new match for a later exclude.
        /// </summary>
        public static string ToSignificant(string input, List<string> excludes)
        {
            string retVal = input.ToLower();
            foreach (string s in excludes)
            {
                int ix = retVal.IndexOf(s, StringComparison.OrdinalIgnoreCase);
                if (ix >= 0)
                    retVal = retVal.Remove(ix, s.Length);
            }
            return retVal;
        }

        /// <summary>
        /// Replaces each platform-invalid file-name character, and also '&amp;', '=' and space,
        /// with '_', keeping the length. For example, "a b&amp;c.txt" becomes "a_b_c.txt".
        /// </summary>
        public static string AsFileName(string strIn)
        {
            string strOut = strIn;
            char[] invalidName = System.IO.Path.GetInvalidFileNameChars();
            char[] custIN = { '&', '=', ' ' };

            char[] allIn = new char[invalidName.Length + custIN.Length];
            Array.Copy(invalidName, allIn, invalidName.Length);
            Array.Copy(custIN, 0, allIn, invalidName.Length, custIN.Length);

            foreach (char c in allIn)
            {
                strOut = strOut.Replace(c, '_');
            }
            return strOut;
        }

        /// <summary>
        /// Null or whitespace-only input fails. '&lt;' and '&gt;' are allowed, but any other
        /// character that the platform reports as invalid in file names makes the name fail.
        /// </summary>
        public static bool IsValidName(string strIn)
        {
            if (string.IsNullOrWhiteSpace(strIn))
                return false;

            if (c_invalidNameChars == null)
            {
                var invalidChars = System.IO.Path.GetInvalidFileNameChars().ToList();
                invalidChars.Remove('<');
                invalidChars.Remove('>');
                c_invalidNameChars = invalidChars.ToArray();
            }
            if (strIn.IndexOfAny(c_invalidNameChars) != -1)
                return false;
            return true;
        }

        /// <summary>
        /// Turns two-character escape text such as backslash-n, and exact "&lt;br/&gt;" tags in any
        /// case, into CRLF. The backslash-r-backslash-n pair is replaced first. Otherwise the
        /// backslash-n step would leave a literal backslash-r before each new line break.
        /// </summary>
        public static string AsStandardText(string strIn)
        {
            string toLineBreaks(string text)
            {
                return System.Text.RegularExpressions.Regex.Replace(
                    text.Replace("\\r\\n", "\r\n").Replace("\\n", "\r\n"),
                    @"<br/>",
                    "\r\n",
                    RegexOptions.IgnoreCase
                    );
            }

            return toLineBreaks(strIn);
        }
        /// <summary>
        /// Returns the index of the first differing character, so "abc" and "abd" give 2. When one
        /// string is a prefix of the other or they are equal, it returns the shorter length, or -1
        /// with matchRetNegative. With that flag, "ab" against "abc" also gives -1. Null input
        /// gives -1 as well.
        /// </summary>
        public static int GetFirstDiffIndex(string str1, string str2, bool matchRetNegative = false)
        {
            if (str1 == null || str2 == null)
                return -1;

            int minLength = Math.Min(str1.Length, str2.Length);
            for (int i = 0; i < minLength; i++)
            {
                if (str1[i] != str2[i])
                    return i;
            }
            if (matchRetNegative)
                return -1;
            else
                return minLength;
        }


        public static string Base64Encode(string input)
        {
            // Whitespace-only input is treated like empty: it is logged as an error and returns ""
            // instead of being encoded.
            if (!string.IsNullOrWhiteSpace(input))
            {
                byte[] toEncodeAsBytes = System.Text.Encoding.UTF8.GetBytes(input);
                string output = Convert.ToBase64String(toEncodeAsBytes);
                return output;
            }
            OutputLog.LOG("Base64Encode input is empty", OutputLog.LOG_TYPE.ERROR);
            return "";
        }

        public static string ToSafeString(object obj)
        {
            return (obj ?? "NULL").ToString();
        }
        public static string ToSafeString2(object obj)
        {
            return (obj ?? "Not set").ToString();
        }


        public static string ReplaceLineBreaks(string line, string replaceWith = "; ")
        {
            return line.Replace("\r\n", replaceWith).Replace("\n", replaceWith).Replace("\r", replaceWith);
        }


        /// <summary>
        /// Will never throw an excpetion, possibly can return empty string...
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            try
            {
                byte[] base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
                return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
            }
            catch (Exception exc)
            {
                int len = base64EncodedData?.Length ?? 0;
                // Logged input longer than 200 characters keeps its first 199 characters plus "
                // ...". Null input gives len 0 and logs a null lead.
                string lead = len > 200 ? base64EncodedData.Substring(0, 200 - 1) + " ..." : base64EncodedData;
                OutputLog.PROCESS_EXCEPTION("Error converting Base64 string:'" + lead + "'", exc);
            }
            return "";
        }

        public static string UpTo(string input, int limit)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;
            // Input shorter than limit+5 comes back whole. With limit 10, a 14-character string is
            // unchanged and a 15-character string becomes 10 characters plus "...".
            if (input.Length < limit + 5)
                return input;
            return input.Substring(0, limit) + "...";
        }

        public static bool IsValidEmail(string email)
        {
            string trimmedEmail = email.Trim();
            if (trimmedEmail.EndsWith(".")) {
                return false;
            }
            try {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == trimmedEmail;
            }
            catch {
                return false;
            }
        }
        /// <summary>
        /// Inserts the no-break space before each uppercase letter after the first character. The
        /// extra i++ steps past the inserted separator so the same capital isn't handled twice,
        /// giving "A B C" for "ABC".
        /// </summary>
        public static string SeparateCamelCase(string str)
        {
            for (int i = 1; i < str.Length; i++)
            {
                if (char.IsUpper(str[i]))
                {
                    str = str.Insert(i, c_sepString);
                    i++;
                }
            }
            return str;
        }
    }
}
