/*
 * Named exception type with only the usual constructors. It carries a message and an optional
 * inner exception, and nothing more.
 */
using System;
using System.Runtime.Serialization;

namespace MobilKredit.Exceptions
{
    [Serializable]
    public class Exception404 : Exception
    {
        public Exception404()
        {
        }

        protected Exception404(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public Exception404(string message) : base(message)
        {
        }

        public Exception404(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
