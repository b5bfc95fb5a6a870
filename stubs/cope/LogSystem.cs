// Stand-in for the missing cope library: written from its callers in this repository.
using System;

namespace cope
{
    /// <summary>
    /// Hands every log line to the handlers of <see cref="OnLog"/>.
    /// </summary>
    public class LogSystem
    {
        /// <summary>
        /// Raised with each line sent to the log.
        /// </summary>
        public event Action<string> OnLog;

        /// <summary>
        /// Sends a line to the log.
        /// </summary>
        public void Send(string text)
        {
            if (OnLog != null)
                OnLog(text);
        }

        /// <summary>
        /// Sends a line to the log, marked as an error.
        /// </summary>
        public void SendError(string text)
        {
            Send("ERROR: " + text);
        }
    }
}
