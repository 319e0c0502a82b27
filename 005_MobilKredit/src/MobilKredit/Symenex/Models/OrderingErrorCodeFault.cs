/*
 * Pairs an OrderingFaultErrorCode with a message, passed unchanged to ErrorCodeFaultBase.
 */
namespace MobilKredit.Symenex.Models
{
    public class OrderingErrorCodeFault : ErrorCodeFaultBase<OrderingFaultErrorCode>
    {
        public OrderingErrorCodeFault(OrderingFaultErrorCode errorCode, string message) : base(errorCode, message)
        {
        }
    }
}
