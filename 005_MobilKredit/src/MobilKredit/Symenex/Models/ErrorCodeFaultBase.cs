/*
 * Adds a value-type error code to the message kept by SimpleMessageFault; the code is fixed at
 * construction by its private setter.
 */
namespace MobilKredit.Symenex.Models
{
    public class ErrorCodeFaultBase<TErrorCode> : SimpleMessageFault 
        where TErrorCode: struct
    {
        public ErrorCodeFaultBase(TErrorCode errorCode, string message) 
            : base(message) =>
            ErrorCode = errorCode;

        public TErrorCode ErrorCode { get; private set; }
    }
}
