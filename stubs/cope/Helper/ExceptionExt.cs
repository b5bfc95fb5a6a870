// Stand-in for the missing cope library: written from its callers in this repository.
using System;
using System.Collections;
using System.Text;

namespace cope.Helper
{
    /// <summary>
    /// Describes exceptions for the log.
    /// </summary>
    public static class ExceptionExt
    {
        /// <summary>
        /// The type, message, data entries and stack trace of the exception and of each inner
        /// exception.
        /// </summary>
        public static string GetInfoString(this Exception exception)
        {
            var sb = new StringBuilder();
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e != exception)
                    sb.AppendLine("Inner exception:");
                sb.AppendLine(e.GetType().FullName + ": " + e.Message);
                foreach (DictionaryEntry entry in e.Data)
                    sb.AppendLine("\t", entry.Key + ": " + entry.Value);
                sb.AppendLine(e.StackTrace);
            }
            return sb.ToString();
        }
    }
}
