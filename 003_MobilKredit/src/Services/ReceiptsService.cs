/*
 * Fetches sales slips and slip previews through the ordering proxy, but only when
 * SystemSettings.SalesSupport is on. When it is off, both methods return null without contacting
 * the server. Slips from the latest fetch are kept in Receipts and mapped to SalesSlipItem.
 */
using MobilKredit.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MobilKredit.Symenex.Services;
using System.Collections.ObjectModel;
using System;
using MobilKredit.Symenex.Models;

namespace MobilKredit.Services
{
    public class ReceiptsService
    {
        private readonly IGlobalInformation _globalInformation;
        private readonly HttpClientCallerService _httpClientCallerService;
        private readonly IOrderingProxy _orderingProxy;

        public ReceiptsService(IOrderingProxy orderingProxy, IGlobalInformation globalInformation, HttpClientCallerService httpClientCallerService)
        {
            _globalInformation = globalInformation;
            _httpClientCallerService = httpClientCallerService;
            _orderingProxy = orderingProxy;
        }

        /// <summary>
        /// Slips from the latest GetSalesSlips call; each call replaces them.
        /// </summary>
        private Collection<SalesSlipItemDto> Receipts { get; set; }


        public async Task<List<SalesSlipItem>> GetSalesSlips(DateTime startDate, DateTime endDate, CancellationToken token)
        {
            // The setting is checked on every request, so switching it off takes effect on the
            // next call, and callers must handle a null result.
            if (!_globalInformation.SystemSettings.SalesSupport)
                return null;

            Receipts = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetSalesSlips(startDate, endDate, token), nameof(GetSalesSlips));
            // Eight fields are copied across, with names used as they stand. ToList makes the
            // returned list independent of later replacements of Receipts.
            return Receipts.Select(x => new SalesSlipItem(x.SalesSlipId, x.AccountBalanceId, x.AppInstallationId, x.AppInstallatioName, x.ManualLogin, x.SalesSlipNumber, x.TimeStamp, x.SaleTime)).ToList();
        }

        public Task<string> GetSalesSlipPreview(long salesSlipNumber, CancellationToken token)
        {
            // With sales support off, the server is never called and awaiting this gives null.
            if (!_globalInformation.SystemSettings.SalesSupport)
                return Task.FromResult<string>(null);

            // The preview is requested by slip number, not by slip id, and the server's string is
            // passed back unchanged.
            return _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetSalesSlipPreview(salesSlipNumber, token), nameof(GetSalesSlipPreview));
        }
    }
}
