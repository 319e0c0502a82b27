/*
 * Two credit figures for an account, the full balance and the disposable one.
 */
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public interface IAccountBalanceDto
    {
        decimal CreditBalance { get; set; }
        decimal DisponsibleCreditBalance { get; set; }
    }
}
