/*
 * Concrete IPaymentItem; the constructor sets all three properties, and they stay publicly
 * settable afterwards.
 */
using Ordering.Domain.Models;
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public class PaymentItemDto : IPaymentItem
    {
        /// <summary>
        /// Declaring this constructor removes the implicit parameterless one, so creating an
        /// instance needs an id, an amount and a redirect URL.
        /// </summary>
        public PaymentItemDto(long id, decimal amount, string redirectUrl)
        {
            this.Id = id;
            this.Amount = amount;
            this.RedirectUrl = redirectUrl;
        }
        public long Id { get; set; }
        public decimal Amount { get; set; }
        public string RedirectUrl { get; set; }
    }
}
