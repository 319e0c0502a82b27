/*
 * Signals a 400 response; only the constructor taking an ErrorCodeFault fills the ErrorCodeFault
 * property, and it passes no message to the base, while the other constructors leave the fault
 * null.
 */
using System;

namespace MobilKredit.Symenex.Models
{
    /// <summary>
    /// Network error Bad Request 400
    /// </summary>
    public class Exception400 : Exception
    {
        private ErrorCodeFault _errorCodeFault;

        public Exception400(string message, Exception innerException) : base(message, innerException)
        {
        }

        public Exception400(string message) : base(message)
        {
        }

        public Exception400()
        {
        }

        public Exception400(ErrorCodeFault error)
        {
            _errorCodeFault = error;
        }

        public ErrorCodeFault ErrorCodeFault => _errorCodeFault;
    }
}
