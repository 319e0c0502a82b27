/*
 * Fetches the account balance from the ordering proxy through HttpClientCallerService, which turns
 * transport and server failures into app exceptions, and maps the result into an AccountBalance
 * model.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Symenex.Services;
using MobilKredit.Models;
using System.Threading;
using System.Threading.Tasks;

namespace MobilKredit.Services
{
    public class AccountBalanceService
    {
        private readonly IOrderingProxy _orderingProxy;
        private readonly HttpClientCallerService _httpClientCallerService;

        public AccountBalanceService(IOrderingProxy orderingProxy, HttpClientCallerService httpClientCallerService)
        {
            _orderingProxy = orderingProxy;
            _httpClientCallerService = httpClientCallerService;
        }

        public async Task<AccountBalance> GetAccountBalance(CancellationToken token)
        {
            AccountBalanceDto accountBalance = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.AccountBalance(token), nameof(GetAccountBalance));
            // A null response or null amounts become zero, so callers always get an AccountBalance
            // rather than null.
            return new AccountBalance(accountBalance?.CreditBalance ?? decimal.Zero, accountBalance?.DisponsibleCreditBalance ?? decimal.Zero);
        }
    }
}
