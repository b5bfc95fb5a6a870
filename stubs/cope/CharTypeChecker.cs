// Stand-in for the missing cope library: written from its callers in this repository.
using System;
using System.IO;

namespace cope
{
    /// <summary>
    /// Tells whether a character is of a <see cref="CharType"/>.
    /// </summary>
    public static class CharTypeChecker
    {
        /// <summary>
        /// Returns whether c is of the given type.
        /// </summary>
        public static bool IsCharOfType(char c, CharType type)
        {
            switch (type)
            {
                case CharType.IsAlpha:
                    return char.IsLetter(c);
                case CharType.IsUnicode:
                    return c > 127;
                case CharType.IsPath:
                    return Array.IndexOf(Path.GetInvalidPathChars(), c) >= 0;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }
    }
}
