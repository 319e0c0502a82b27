/*
 * Pairs a FaultErrorCode with a message; Exception400 can carry one.
 */
namespace MobilKredit.Symenex.Models
{
    public class ErrorCodeFault : ErrorCodeFaultBase<FaultErrorCode>
    {
        public ErrorCodeFault(FaultErrorCode errorCode, string message) : base(errorCode, message)
        {
        }
    }
}
