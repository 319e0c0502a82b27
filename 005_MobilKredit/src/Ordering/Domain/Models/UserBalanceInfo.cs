/*
 * Pairs CreditBalance with DisponsibleCreditBalance, both as decimal amounts.
 */
namespace Ordering.Domain.Models
{
	public class UserBalanceInfo
	{
		public decimal CreditBalance { get; set; }
		public decimal DisponsibleCreditBalance { get; set; }
	}
}
