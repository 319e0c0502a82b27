/*
 * Plain exception subclass with no added members. Its type, not any extra data, is what a catch
 * block can match on.
 */
using System;
using System.Runtime.Serialization;

namespace MobilKredit.Exceptions
{
    [Serializable]
    public class SessionUserNotLoggedInException : Exception
    {
        /// <summary>
        /// Parameterless form that leaves the message to the base Exception default.
        /// </summary>
        public SessionUserNotLoggedInException()
        {
        }

        protected SessionUserNotLoggedInException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public SessionUserNotLoggedInException(string message) : base(message)
        {
        }

        public SessionUserNotLoggedInException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
