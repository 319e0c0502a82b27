/*
 * Carries one accommodation receivable as an immutable value. Every field is passed to the
 * constructor and exposed through get-only properties, so nothing changes after creation.
 * AccommodationService creates one per item returned by the ordering proxy.
 */
using System;
using MobilKredit.Symenex.Models;

namespace MobilKredit.Models
{
    public class AccommodationReceivables : IAccommodationReceivablesDto
    {
        public AccommodationReceivables(
            decimal amountRemaining,
            decimal amountTotal,
            DateTime dateCreated,
            DateTime? dateDue,
            DateTime dateTax,
            string description,
            int id,
            string user,
            decimal vat)
        {
            AmountRemaining = amountRemaining;
            AmountTotal = amountTotal;
            DateCreated = dateCreated;
            DateDue = dateDue;
            DateTax = dateTax;
            Description = description;
            Id = id;
            User = user;
            VAT = vat;
        }

        public decimal AmountRemaining { get; }

        public decimal AmountTotal { get; }

        public DateTime DateCreated { get; }

        /// <summary>
        /// The only nullable date here, so a receivable can have no due date; DateCreated and
        /// DateTax are non-nullable values.
        /// </summary>
        public DateTime? DateDue { get; }

        public DateTime DateTax { get; }

        public string Description { get; }

        public int Id { get; }

        public string User { get; }

        public decimal VAT { get; }
    }
}
