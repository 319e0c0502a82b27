/*
 * Read-only view of one accommodation receivable: its total and remaining amounts, VAT, creation
 * and tax dates, description and user.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public interface IAccommodationReceivablesDto
    {
        decimal AmountRemaining { get; }
        decimal AmountTotal { get; }
        DateTime DateCreated { get; }
        /// <summary>
        /// DateDue is nullable, so a receivable may carry no due date.
        /// </summary>
        DateTime? DateDue { get; }
        DateTime DateTax { get; }
        string Description { get; }
        int Id { get; }
        string User { get; }
        decimal VAT { get; }
    }
}
