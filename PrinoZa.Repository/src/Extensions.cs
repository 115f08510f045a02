using System;
using System.Linq;
using System.Text;

namespace PrinoZa.Repository
{
    public static class Extensions
    {
        /// <summary>
        /// Whether a string contains only ascii characters (0-127) or also 'ő', 'ű', etc. (128-382)
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool IsAscii(this string s)
        {
            for (int i = 0; i < s.Length; i++)
            {
                int code = s[i];

                // Only code units above 382 count as non-ASCII here, so the Latin Extended letters
                // up to that point pass; an empty string returns true.
                if (code > 382)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Removes all character that is not a letter or a digit
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string RemoveWhitespace(this string input)
        {
            // Despite the name, every character that is not a letter or digit is dropped,
            // punctuation included, not just whitespace.
            StringBuilder builder = new StringBuilder(input.Length);

            foreach (var c in input)
                if (Char.IsLetterOrDigit(c))
                    builder.Append(c);

            return builder.ToString();
        }
    }
}
