// Stand-in for the missing cope library: written from its callers in this repository.
namespace cope
{
    /// <summary>
    /// Kinds of characters that <see cref="CharTypeChecker"/> tells apart.
    /// </summary>
    public enum CharType
    {
        /// <summary>A letter.</summary>
        IsAlpha,
        /// <summary>A character outside ASCII.</summary>
        IsUnicode,
        /// <summary>A character that is invalid in a path.</summary>
        IsPath
    }
}
