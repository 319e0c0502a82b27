/*
 * Carries one account history entry from GetAccountHistoryAsync; ItemType classifies the entry,
 * ActionDateTime may be null, amounts are decimals, while Total arrives as text rather than a
 * number.
 */
using System;

namespace MobilKredit.Symenex.Models
{
    public class AccountHistoryItemDto : IAccountHistoryItemDto
    {
        public AccountHistoryItemType ItemType { get; set; }

        public DateTime Date { get; set; }

        public DateTime? ActionDateTime { get; set; }

        public string ActionDescription { get; set; }

        public string ActionLocation { get; set; }

        public string CanteenDescription { get; set; }

        public string CurrencySymbol { get; set; }

        public decimal Deposit { get; set; }

        public decimal AccountMovement { get; set; }

        public string Total { get; set; }
    }
}
