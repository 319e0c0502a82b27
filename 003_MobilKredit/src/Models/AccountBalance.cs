/*
 * Holds an account's credit balance and its DisponsibleCreditBalance. The constructor fills both,
 * but the public setters let either be changed later without any notification.
 */
using MobilKredit.Symenex.Models;

namespace MobilKredit.Models
{
    /// <summary>
    /// Balance on the account
    /// </summary>
    public class AccountBalance : IAccountBalanceDto
    {
        public AccountBalance(decimal creditBalance, decimal disponsibleCreditBalance)
        {
            CreditBalance = creditBalance;
            DisponsibleCreditBalance = disponsibleCreditBalance;
        }
        /// <inheritdoc />
        public decimal CreditBalance { get; set; }

        /// <inheritdoc />
        public decimal DisponsibleCreditBalance { get; set; }
    }
}
