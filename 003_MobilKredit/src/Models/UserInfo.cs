/*
 * Account state of the logged-in user: name, credit balances, default canteen, voucher counts for
 * this and next month, and display switches for images, ordered meals and messages.
 */
using Ordering.Domain;
using Ordering.Domain.Models;
using MobilKredit.Symenex.Models;
using MobilKredit.Services;

namespace MobilKredit.Models
{
    public class UserInfo : IUserInfoDto
    {
        /// <summary>
        /// Copy constructor; every member is a value type or string, so the copy is independent. A
        /// null source throws NullReferenceException.
        /// </summary>
        public UserInfo(UserInfo user)
        {
            Name = user.Name;
            CreditBalance = user.CreditBalance;
            DisponsibleCreditBalance = user.DisponsibleCreditBalance;
            DefaultIdCanteen = user.DefaultIdCanteen;
            VoucherCurrentMonthCount = user.VoucherCurrentMonthCount;
            VoucherNextMonthCount = user.VoucherNextMonthCount;
            ShowImage = user.ShowImage;
            ShowOrdered = user.ShowOrdered;
            ShowSmsMessages = user.ShowSmsMessages;
        }

        /// <summary>
        /// Values are stored as given, and no relation between CreditBalance and
        /// DisponsibleCreditBalance is checked.
        /// </summary>
        public UserInfo(string name, decimal creditBalance, decimal disponsibleCreditBalance, short? defaultIdCanteen, int? voucherCurrentMonthCount, int? voucherNextMonthCount, bool showImage, bool showOrdered, bool isSmsMessages)
        {
            Name = name;
            CreditBalance = creditBalance;
            DisponsibleCreditBalance = disponsibleCreditBalance;
            DefaultIdCanteen = defaultIdCanteen;
            VoucherCurrentMonthCount = voucherCurrentMonthCount;
            VoucherNextMonthCount = voucherNextMonthCount;
            ShowImage = showImage;
            ShowOrdered = showOrdered;
            ShowSmsMessages = isSmsMessages;
        }

        public bool ShowSmsMessages { get; set; }

        public bool ShowImage { get; set; }

        public string Name { get; set; }

        public decimal CreditBalance { get; set; }

        public decimal DisponsibleCreditBalance { get; set; }

        public short? DefaultIdCanteen { get; set; }

        public int? VoucherCurrentMonthCount { get; set; }

        public int? VoucherNextMonthCount { get; set; }

        /// <summary>
        /// Both constructors assign ShowOrdered after this initializer runs, so the true default is
        /// always replaced by their value.
        /// </summary>
        public bool ShowOrdered { get; set; } = true;
    }
}
