// Stand-in for the missing cope library: written from its callers in this repository.
using System.Text;

namespace cope.Helper
{
    /// <summary>
    /// StringBuilder helpers.
    /// </summary>
    public static class StringBuilderExt
    {
        /// <summary>
        /// Appends the indent and the text, then the line end.
        /// </summary>
        public static StringBuilder AppendLine(this StringBuilder sb, string indent, string text)
        {
            return sb.Append(indent).AppendLine(text);
        }

        /// <summary>
        /// Removes the last count characters.
        /// </summary>
        public static StringBuilder RemoveLast(this StringBuilder sb, int count)
        {
            return sb.Remove(sb.Length - count, count);
        }
    }
}
