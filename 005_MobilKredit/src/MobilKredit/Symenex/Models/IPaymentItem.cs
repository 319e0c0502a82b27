/*
 * A payment with a numeric id, an amount and a redirect URL.
 */
namespace MobilKredit.Symenex.Models
{
    public interface IPaymentItem
    {
        long Id { get; set; }
        decimal Amount { get; set; }
        string RedirectUrl { get; set; }
    }
}
