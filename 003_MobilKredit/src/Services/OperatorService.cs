/*
 * Gives the view layer one entry point for a group of feature services: ordering, menus, ratings,
 * receipts, account history, configuration, login and user info. Most methods hand their arguments
 * and cancellation token to one service and return that service's task unchanged. A few methods
 * add their own logic, and these share the current user held in IGlobalInformation. Logout clears
 * that user, inserting an order refreshes the user's balance, and loading pictograms depends on
 * the system settings already stored there. IsOnline is a separate connectivity probe that builds
 * its own HttpClient.
 */
using Symenex.HttpClientMobile;
using MobilKredit.Symenex.Models;
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Resources;
using Prism.Services;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MobilKredit.Services
{
    public class OperatorService
    {
        private readonly IGlobalInformation _globalInfo;
        private readonly ReceiptsService _receiptsService;
        private readonly MenuService _menuService;
        private readonly PictogramService _pictogramService;
        private readonly ApplicationInitializer _applicationInitializer;
        private readonly OrderingService _orderingService;
        private readonly AccountHistoryItemService _accountHistoryService;
        private readonly UserInfoService _userInfoService;
        private readonly CentralConfigurationService _centralConfigurationService;
        private readonly RatingService _ratingService;
        private readonly AccountBalanceService _accountBalanceService;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly LoginMethodService _loginMethodService;
        private readonly HttpClientCallerService _httpClientCallerService;



        public OperatorService(
            MenuService menuService,
            PictogramService pictogramService,
            ApplicationInitializer applicationInitializer,
            OrderingService orderingService,
            AccountHistoryItemService accountHistoryService,
            UserInfoService userInfoService,
            CentralConfigurationService centralConfigurationService,
            RatingService ratingService,
            IGlobalInformation globalInfo,
            AccountBalanceService accountBalanceService,
            ReceiptsService receiptsService,
            IHttpClientFactory httpClientFactory,
            LoginMethodService loginMethodService,
            HttpClientCallerService httpClientCallerService)
        {
            _loginMethodService = loginMethodService;
            _httpClientCallerService = httpClientCallerService;
            _httpClientFactory = httpClientFactory;
            _receiptsService = receiptsService;
            _globalInfo = globalInfo;
            _accountHistoryService = accountHistoryService;
            _menuService = menuService;
            _pictogramService = pictogramService;
            _applicationInitializer = applicationInitializer;
            _orderingService = orderingService;
            _userInfoService = userInfoService;
            _centralConfigurationService = centralConfigurationService;
            _ratingService = ratingService;
            _accountBalanceService = accountBalanceService;
        }
        /// <summary>
        /// Returns without loading anything while the system settings are still null or pictograms
        /// are switched off, so calling this before the settings load does nothing and raises no
        /// error.
        /// </summary>
        public async Task LoadPictogramsAsync(CancellationToken token)
        {
            if (_globalInfo.SystemSettings == null)
            {
                return;
            }

            if (!_globalInfo.SystemSettings.PictogramsEnabled)
            {
                return;
            }

            await _pictogramService.InitializePictogramAsync(token);
        }
        /// <summary>
        /// Any non-success status gives false. So does any exception, for example a malformed or
        /// null urlTest, which makes the Uri constructor throw, or a network failure. The result is
        /// never an error. A new HttpClient is built on the provider handler for each call.
        /// </summary>
        public async Task<bool> IsOnline(string providerKey, string urlTest)
        {


            try
            {
                var client = new HttpClient(_httpClientFactory.GetProviderHttpHandler());
                var uri = new Uri(urlTest);
                var response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
                return false;
            }
            catch
                (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This and the following one-line methods forward their arguments directly to the matching
        /// feature service, so exceptions and results come through unchanged.
        /// </summary>
        public Task<Collection<OrderingDate>> GetOrderingDatesAsync(CancellationToken token)
        {
            return _orderingService.GetOrderingDatesAsync(token);
        }
        public Task<IEnumerable<CampaignQuestionItem>> GetAllCampaignAsync(CancellationToken token)
        {
            return _ratingService.GetAllCampaignAsync(token);
        }
        public Task<CampaignQuestionItem> SetAnswerAsync(int idQuestion, int answer, CancellationToken token)
        {
            return _ratingService.SetAnswerAsync(idQuestion, answer, token);
        }
        public Task<ServiceInfoItem> GetOrderingServiceInfoAsync(CancellationToken token)
        {
            return _orderingService.GetOrderingServiceInfoAsync(token);
        }
        public Task<ServiceInfoItem> GetServiceInfoAsync(CancellationToken token)
        {
            return _centralConfigurationService.GetServiceInfoAsync(token);
        }
        public Task<IEnumerable<Operator>> GetPublicInstallationInfosAsync(CancellationToken token)
        {
            return _centralConfigurationService.GetPublicInstallationInfos(token);
        }
        public Task<UserInfo> GetUserInfoAsync(CancellationToken token)
        {
            return _userInfoService.GetUserInfoAsync(token);
        }
        public Task<List<SalesSlipItem>> GetReceipts(DateTime startDate, DateTime endDate, CancellationToken token)
        {
            return _receiptsService.GetSalesSlips(startDate, endDate, token);
        }
        public Task<string> GetReceiptsPreview(long salesSlipId, CancellationToken token)
        {
            return _receiptsService.GetSalesSlipPreview(salesSlipId, token);
        }
        public Task CancelOrderAsync(int idOrder, CancellationToken token)
        {
           return _orderingService.CancelOrderAsync(idOrder, token);
        }
        public Task<byte[]> GetMenuImageAsync(int idMenuItem, CancellationToken token, double sizeX = 0, double sizeY = 0, int quality = 3)
        {
            return _menuService.GetMenuImageAsync(idMenuItem, token, sizeX, sizeY, quality);
        }
        public Task<IEnumerable<MenuDetailItem>> GetMenuDetailAsync(int idMenuItem, CancellationToken token)
        {
            return _menuService.GetMenuDetailAsync(idMenuItem, token);
        }
        public Task<IEnumerable<OrderItem>> GetOrdersAsync(short? idCanteen, DateTime? startDate, DateTime? endDate, CancellationToken token)
        {
            return _orderingService.GetOrdersAsync(idCanteen, startDate, endDate, token);
        }
        public Task<IEnumerable<Canteen>> GetCanteensAsync(DateTime date, CancellationToken token)
        {
            return _orderingService.GetCanteensAsync(date, token);
        }
        public Task<IEnumerable<Canteen>> GetCanteensByOrderId(DateTime date, int orderId, CancellationToken token)
        {
            return _orderingService.GetCanteensByOrderId(date, orderId, token);
        }
        /// <summary>
        /// The OIDC logout is tried first.
        /// </summary>
        public async Task LogoutAsync(CancellationToken token)
        {
            try
            {
                var logoutOidc = await _loginMethodService.LogoutOidc();
                // The ordering service logout runs only when LogoutOidc gives null.
                if (logoutOidc == null)
                {
                    await _orderingService.LogoutAsync(token);
                }
            }
            finally
            {
                // Runs in finally, so the local session is cleared even when either logout call
                // throws; the exception still reaches the caller after that.
                _globalInfo.User = null;
            }
        }

        public Task<IEnumerable<AccountHistoryItem>> GetAccountHistoryAsync(DateTime minDate, DateTime maxDate, CancellationToken token)
        {
            return _accountHistoryService.GetAccountHistoryAsync(minDate, maxDate, token);
        }

        /// <summary>
        /// The balance is reloaded only after the order succeeds. If the reload throws, for example
        /// because no user is logged in, the caller sees the exception even though the order was
        /// already inserted.
        /// </summary>
        public async Task<OrderItem> InsertOrderAsync(int idMenuItem, CancellationToken token)
        {
            var orderItem = await _orderingService.InsertOrderAsync(idMenuItem, token);
            await ReloadAccountBalance(token);
            return orderItem;

        }

        public Task<OrderItem> ChangeAltOrCanteenOfOrderAsync(int idOrder, DateTime date, short alternative, short idCanteen, CancellationToken token)
        {
            return _orderingService.ChangeAltOrCanteenOfOrderAsync(idOrder, date, alternative, idCanteen, token);
        }

        public Task<InstallationInfo> GetInstallationInfoAsync(string operatorKey, CancellationToken token)
        {
            return _centralConfigurationService.GetInstallationInfo(operatorKey, token);
        }
        public Task<SystemSettingsItem> GetSettingsAsync(CancellationToken token, bool showExceptionDialog = true)
        {
            return _applicationInitializer.GetSystemSettingAsync(token);
        }
        public Task<bool> InitialApplicationAsync(string username, string password, CancellationToken token, string url = null)
        {
            return _applicationInitializer.InitialApplication(username, password, token, url);
        }



        public Task<IEnumerable<MenuItem>> GetMenuAsync(DateTime date, short idCanteen, CancellationToken token)
        {
            return _menuService.MenuAsync(date, idCanteen, token);
        }

        /// <summary>
        /// The server balance is fetched before the session is checked. A missing user stops with
        /// SessionUserNotLoggedInException instead of storing a balance with no owner.
        /// </summary>
        public async Task ReloadAccountBalance(CancellationToken token)
        {
            var balance = await _accountBalanceService.GetAccountBalance(token);

            var myUser = _globalInfo.User;
            if (myUser == null) throw new SessionUserNotLoggedInException(Resources.MobilKredit.SessionExpired);
            // A new UserInfo is built from the current user and assigned back, instead of changing
            // the existing object. A null balance response sets both balances to zero.
            var user = new UserInfo(myUser)
            {
                CreditBalance = balance?.CreditBalance ?? decimal.Zero,
                DisponsibleCreditBalance = balance?.DisponsibleCreditBalance ?? decimal.Zero,
            };
            _globalInfo.User = user;
        }

    }


}
