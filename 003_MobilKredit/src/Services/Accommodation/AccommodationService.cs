/*
 * Fetches accommodation data through the ordering proxy. Each proxy call is wrapped in
 * HttpClientCallerService.CallHttp together with the method's name, and the returned DTOs are
 * turned into AccommodationReceivables models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MobilKredit.Symenex.Models;
using MobilKredit.Symenex.Services;
using MobilKredit.Models;

namespace MobilKredit.Services.Accommodation
{
    public class AccommodationService
    {
        private readonly IOrderingProxy _orderingProxy;
        private readonly HttpClientCallerService _httpClientCallerService;

        public AccommodationService(IOrderingProxy orderingProxy, HttpClientCallerService httpClientCallerService)
        {
            _orderingProxy = orderingProxy;
            _httpClientCallerService = httpClientCallerService;
        }

        /// <summary>
        /// startDate, endDate and the token are passed to the proxy unchanged.
        /// </summary>
        public async Task<IEnumerable<AccommodationReceivables>> GetAccommodationReceivablesAsync(
            DateTime startDate,
            DateTime endDate,
            CancellationToken token)
        {
            var model = await _httpClientCallerService.CallHttp(async () =>
                await _orderingProxy.GetAccommodationReceivables(startDate, endDate, token), "GetAccommodationReceivablesAsync");

            // Select is deferred, so the models are built only when the result is enumerated, and
            // built anew on each enumeration; a null result makes Select throw
            // ArgumentNullException at once.
            return model.Select(x => new AccommodationReceivables(
                x.AmountRemaining, x.AmountTotal, x.DateCreated, x.DateDue, x.DateTax, x.Description, x.Id, x.User, x.VAT));
        }

        public async Task<bool> IsUserInAccommodationAsync(CancellationToken token)
        {
            return await _httpClientCallerService.CallHttp(async () =>
                await _orderingProxy.IsUserInAccommodation(token), "IsUserInAccommodationAsync");
        }
    }
}
