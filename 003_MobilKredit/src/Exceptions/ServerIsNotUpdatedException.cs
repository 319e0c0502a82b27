/*
 * Distinct exception with only the standard constructors, so code can catch it by type and read
 * its message or inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace MobilKredit.Exceptions
{
    [Serializable]
    public class ServerIsNotUpdatedException : Exception
    {
        public ServerIsNotUpdatedException()
        {
        }

        protected ServerIsNotUpdatedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ServerIsNotUpdatedException(string message) : base(message)
        {
        }

        public ServerIsNotUpdatedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
