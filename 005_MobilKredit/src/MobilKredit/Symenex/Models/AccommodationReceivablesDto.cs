/*
 * Carries one accommodation receivable as deserialized by
 * OrderingProxy.GetAccommodationReceivables; DateDue may be null, while DateTax and DateCreated
 * always hold a value and amounts are decimals.
 */
using System;

namespace MobilKredit.Symenex.Models
{
    public class AccommodationReceivablesDto : IAccommodationReceivablesDto
    {
        public int Id { get; set; }

        public string User { get; set; }

        public string Description { get; set; }

        public decimal AmountTotal { get; set; }

        public decimal AmountRemaining { get; set; }

        public decimal VAT { get; set; }

        public DateTime? DateDue { get; set; }

        public DateTime DateTax { get; set; }

        public DateTime DateCreated { get; set; }
    }
}
