using System;

namespace PelteDor.LogMonitor
{
    /// <summary>
    /// Thrown when a regex set can't be applied to the log; InnerException holds the cause.
    /// </summary>
    public class LogFileRegexException : Exception
    {
        public LogFileRegexException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
