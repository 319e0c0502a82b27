/*
 * A user's summary: name, full and disposable credit, an optional default canteen, and optional
 * voucher counts for the current and next month.
 */
using Ordering.Domain.Models;
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public interface IUserInfoDto
    {
        decimal CreditBalance { get; set; }
        short? DefaultIdCanteen { get; set; }
        decimal DisponsibleCreditBalance { get; set; }
        string Name { get; set; }
        int? VoucherCurrentMonthCount { get; set; }
        int? VoucherNextMonthCount { get; set; }
    }
}
