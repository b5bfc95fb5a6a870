// Stand-in for the missing cope library: written from its callers in this repository.
using System;
using System.Linq;

namespace cope.Helper
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public static class StringExt
    {
        /// <summary>
        /// Whether the string holds a character of the given type.
        /// </summary>
        public static bool Contains(this string s, CharType type)
        {
            return s.Any(c => CharTypeChecker.IsCharOfType(c, type));
        }

        /// <summary>
        /// Whether the string ends with one of the characters.
        /// </summary>
        public static bool EndsWithAny(this string s, params char[] chars)
        {
            return s.Length > 0 && chars.Contains(s[s.Length - 1]);
        }

        /// <summary>
        /// Splits the string at each of the separators.
        /// </summary>
        public static string[] Split(this string s, StringSplitOptions options, params char[] separators)
        {
            return s.Split(separators, options);
        }
    }
}
