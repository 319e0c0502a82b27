/*
 * Retrieves account history for a date range from the ordering proxy, wrapped by
 * HttpClientCallerService for error translation, and converts each returned record into an
 * AccountHistoryItem.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Symenex.Services;
using MobilKredit.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MobilKredit.Services
{
    public class AccountHistoryItemService
    {
        private readonly IOrderingProxy _orderingProxy;
        private readonly HttpClientCallerService _httpClientCallerService;

        public AccountHistoryItemService(IOrderingProxy orderingProxy, HttpClientCallerService httpClientCallerService)
        {
            _orderingProxy = orderingProxy;
            _httpClientCallerService = httpClientCallerService;
        }

        public async Task<IEnumerable<AccountHistoryItem>> GetAccountHistoryAsync(DateTime startDate, DateTime endDate, CancellationToken token)
        {
            var accountHistory = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetAccountHistoryAsync(startDate, endDate, token), nameof(GetAccountHistoryAsync));


            // The projection is lazy: Select builds AccountHistoryItem objects only when the
            // caller enumerates, and again on each enumeration; fields are copied across
            // one-to-one in constructor order.
            return accountHistory.Select(x => new AccountHistoryItem(x.ItemType, x.Date, x.ActionDateTime, x.ActionDescription, x.ActionLocation, x.CanteenDescription, x.CurrencySymbol, x.Deposit, x.AccountMovement, x.Total));
        }
    }
}
