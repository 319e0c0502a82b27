/*
 * Marker exception with the standard constructors. It lets a handler tell this case apart from
 * others by type while keeping a wrapped cause.
 */
using System;
using System.Runtime.Serialization;

namespace MobilKredit.Exceptions
{
    [Serializable]
    public class NetworkErrorException : Exception
    {
        public NetworkErrorException()
        {
        }

        protected NetworkErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public NetworkErrorException(string message) : base(message)
        {
        }

        public NetworkErrorException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
