/*
 * Separate exception type that adds nothing to Exception, so callers can catch this case on its
 * own and still pass a message or an inner cause.
 */
using System;
using System.Runtime.Serialization;

namespace MobilKredit.Exceptions
{
	[Serializable]
    public class DeleteInsertOrderException : Exception
    {
    	public DeleteInsertOrderException()
    	{
    	}

	    protected DeleteInsertOrderException(SerializationInfo info, StreamingContext context) : base(info, context)
	    {
	    }

	    public DeleteInsertOrderException(string message) : base(message)
	    {
	    }

	    public DeleteInsertOrderException(string message, Exception innerException) : base(message, innerException)
	    {
	    }
    }
}
