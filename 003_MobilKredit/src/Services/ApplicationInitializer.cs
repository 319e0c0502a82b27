/*
 * Prepares the app for a session: it selects the server and HTTP client, logs in, stores the
 * logged-in user in shared global information, and loads system settings. InitialApplication runs
 * InitUrl, then the login call, then the user lookup, in that order, so the user request goes out
 * on a configured client after login. Every remote call goes through HttpClientCallerService, so
 * failures surface as the app's own exception types rather than as return values.
 */
using MobilKredit.Symenex.Services;
using MobilKredit.Models;
using System.Threading;
using System.Threading.Tasks;
using Symenex.Common.Services.Http;
using Symenex.HttpClientMobile;
using Ordering.Domain.Models;
using TimePriceMenuSettings = MobilKredit.Models.TimePriceMenuSettings;

namespace MobilKredit.Services
{
    public class ApplicationInitializer
    {
        private readonly IGlobalInformation _globalInfo;
        private readonly IOrderingProxy _orderingProxy;
        private readonly IServerConfigConfig _serverConfigProvider;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly HttpClientCallerService _httpClientCallerService;
        private readonly UserInfoService _userInfoService;

        public ApplicationInitializer(IGlobalInformation globalInfo, IOrderingProxy orderingProxy, IServerConfigConfig serverConfigProvider, UserInfoService userInfoService, IHttpClientFactory httpClientFactory, HttpClientCallerService httpClientCallerService)
        {
            _httpClientFactory = httpClientFactory;
            _httpClientCallerService = httpClientCallerService;
            _userInfoService = userInfoService;
            _serverConfigProvider = serverConfigProvider;
            _globalInfo = globalInfo;
            _orderingProxy = orderingProxy;
        }

        public async Task<SystemSettingsItem> GetSystemSettingAsync(CancellationToken token)
        {
            SystemSettingsItemDto serverModel = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetSystemSettingsAsync(token), nameof(GetSystemSettingAsync));
            // Copies the server DTO into domain models one field at a time; nullable menu flags
            // that the server leaves empty take their type's default through GetValueOrDefault.
            var setting = new SystemSettingsItem(serverModel.CurrencySymbol, serverModel.VoucherSystemEnabled, 
                serverModel.PictogramsEnabled,
                new MenuSettingsItem(serverModel.MenuSettings.ShowRemainingMessCount,
                serverModel.MenuSettings.ShowMealFromExchangeIcon, serverModel.MenuSettings.ShowMealPicture, 
                serverModel.MenuSettings.ShowMealCannotBeOrdered, serverModel.MenuSettings.ShowMassSize, 
                serverModel.MenuSettings.ShowOrderedInMenu, serverModel.MenuSettings.VisiblePrices.GetValueOrDefault(), 
                serverModel.MenuSettings.IsChangeCanteenAndAlternativeSupported.GetValueOrDefault(), serverModel.MenuSettings.IsPaymentSupported.GetValueOrDefault()),
                serverModel.CampaignMode, serverModel.SalesSupport, serverModel.GdprSupport, serverModel.FilterByMealKind, 
                serverModel.IsReceivables, serverModel.CanNotOrder, serverModel.IsSmsMessages, 
                new GdprSettingsItem(serverModel.GdprSettings.DisabledRevoke),
                serverModel.AuthorizationType);

            // The time-price window is assigned only when Time exists and both From and To are
            // present. Each bound is parsed with TimeSpan.Parse, so text like 11:30 becomes 11
            // hours 30 minutes, and unparsable text throws.
            if (serverModel.MenuSettings.Time != null)
            {
                if (serverModel.MenuSettings.Time.From != null && serverModel.MenuSettings.Time.To != null)
                    setting.MenuSettings.TimePriceMenuSettings = new TimePriceMenuSettings(System.TimeSpan.Parse(serverModel.MenuSettings.Time.From),
                        System.TimeSpan.Parse(serverModel.MenuSettings.Time.To));
            }

            return setting;
        }

        /// <summary>
        /// Returns true after a successful login and user fetch; failures propagate as exceptions,
        /// so there is no path that returns false.
        /// </summary>
        public async Task<bool> InitialApplication(string username, string password, CancellationToken token, string url = null)
        {
            InitUrl(url);

            await _httpClientCallerService.CallHttp(async () => await _orderingProxy.LoginAsync(username, password, token), nameof(InitialApplication));

            _globalInfo.User = await _userInfoService.GetUserInfoAsync(token);

            return true;
        }

        /// <summary>
        /// A null url keeps whatever server the config provider already holds; the HTTP client is
        /// set up either way from the current operator's key, so Operator must be set on the global
        /// information before this is called.
        /// </summary>
        public void InitUrl(string url)
        {
            if (url != null)
            {
                _serverConfigProvider.Configure(url);
            }

            _httpClientFactory.SetHttpClientService(_globalInfo.Operator.Key);
        }
    }
}
