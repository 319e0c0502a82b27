/*
 * Settable implementation of IUserInfoDto holding the name, full and disposable credit, a nullable
 * default canteen, and nullable voucher counts.
 */
using Ordering.Domain.Models;
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public class UserInfoDto : IUserInfoDto
    {
        public string Name { get; set; }
        public decimal CreditBalance { get; set; }
        public decimal DisponsibleCreditBalance { get; set; }
        public short? DefaultIdCanteen { get; set; }
        public int? VoucherCurrentMonthCount { get; set; }
        public int? VoucherNextMonthCount { get; set; }
    }
}
