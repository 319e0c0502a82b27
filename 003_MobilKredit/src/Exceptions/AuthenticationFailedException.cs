using System;

namespace MobilKredit.Exceptions
{
    /// <summary>
    /// The credentials or the secure connection were refused, so the user has to sign in again.
    /// </summary>
    public class AuthenticationFailedException : Exception
    {
        public AuthenticationFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
