/*
 * Signals a 500 response, built from a message alone or a message plus its inner exception; unlike
 * Exception400 it carries no fault.
 */
using System;

namespace MobilKredit.Symenex.Models
{
    /// <summary>
    /// Network error Technical problem 500
    /// </summary>
    public class Exception500 : Exception
    {
        public Exception500(string message, Exception innerException) : base(message, innerException)
        {
        }

        public Exception500(string message) : base(message)
        {
        }
    }
}
