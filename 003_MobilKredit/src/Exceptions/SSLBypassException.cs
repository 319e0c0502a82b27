/*
 * Exception type with no added fields or behaviour, so its type alone tells a catch block which
 * case occurred.
 */
using System;
using System.Runtime.Serialization;

namespace MobilKredit.Exceptions
{
	[Serializable]
    public class SSLBypassException : Exception
    {
        public SSLBypassException()
        {
        }

        protected SSLBypassException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public SSLBypassException(string message) : base(message)
        {
        }

        public SSLBypassException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
