/*
 * Distinct exception type with no members beyond the standard four constructors, so handlers can
 * catch it apart from other exceptions.
 */
using System;
using System.Runtime.Serialization;

namespace MobilKredit.Exceptions
{
	[Serializable]
    public class ChargeAccountIsNotValidException : Exception
    {
        public ChargeAccountIsNotValidException()
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data during deserialization.
        /// </summary>
        protected ChargeAccountIsNotValidException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ChargeAccountIsNotValidException(string message) : base(message)
        {
        }

        public ChargeAccountIsNotValidException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
