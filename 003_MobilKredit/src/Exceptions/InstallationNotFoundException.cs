/*
 * Exception type with no extra data, so catching it by type is the only thing that sets it apart
 * from a plain Exception.
 */
using System;
using System.Runtime.Serialization;

namespace MobilKredit.Exceptions
{
    [Serializable]
    public class InstallationNotFoundException : Exception
    {
        public InstallationNotFoundException()
        {
        }

        protected InstallationNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public InstallationNotFoundException(string message) : base(message)
        {
        }

        public InstallationNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
