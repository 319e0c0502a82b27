/*
 * Holds two balance amounts read from the account/balance response by AccountBalance.
 */
namespace MobilKredit.Symenex.Models
{
    public class AccountBalanceDto : IAccountBalanceDto
    {
        public decimal CreditBalance { get; set; }

        public decimal DisponsibleCreditBalance { get; set; }
    }
}
