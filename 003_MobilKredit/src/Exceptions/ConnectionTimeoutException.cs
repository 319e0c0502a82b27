using System;

namespace MobilKredit.Exceptions
{
    /// <summary>
    /// The server did not answer in time.
    /// </summary>
    public class ConnectionTimeoutException : Exception
    {
        public ConnectionTimeoutException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
