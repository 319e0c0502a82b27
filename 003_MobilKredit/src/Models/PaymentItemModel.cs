/*
 * A payment to carry out, with its id, amount and the URL to send the user to. It is built from
 * raw values or copied from a PaymentItemDto.
 */
using MobilKredit.Symenex.Models;

namespace MobilKredit.Models
{
    public class PaymentItemModel : IPaymentItem
    {
        public PaymentItemModel(long id, decimal amount, string redirectUrl)
        {
            Id = id;
            Amount = amount;
            RedirectUrl = redirectUrl;
        }

        public PaymentItemModel(PaymentItemDto dto)
        {
            Id = dto.Id;
            Amount = dto.Amount;
            RedirectUrl = dto.RedirectUrl;
        }

        public long Id { get; set; }

        public decimal Amount { get; set; }

        public string RedirectUrl { get; set; }
    }
}
