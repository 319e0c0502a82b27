/*
 * What may be done with an order, from None at 0 through exchange placement and take-over to
 * Cancel at 3.
 */
namespace MobilKredit.Symenex.Models
{
    public enum OrderCancellationMode
    {
        None = 0,
        PlaceToExchange = 1,
        TakeFromExchange = 2,
        Cancel = 3,
    }
}
