using System;

namespace MobilKredit.Exceptions
{
    /// <summary>
    /// The server answered 401 for a reason other than an outdated API key.
    /// </summary>
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
