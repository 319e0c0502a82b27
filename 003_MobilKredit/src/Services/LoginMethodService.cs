/*
 * Loads OIDC login settings from the ordering proxy, then uses them to run an IdentityModel
 * OidcClient login through the platform browser, and later a logout that sends the identity token
 * from that login. GetOidcMethodAsync must succeed before LoginOidc, which reads Oidc. LogoutOidc
 * relies on the _client and _result that LoginOidc leaves behind. Every network call is wrapped in
 * HttpClientCallerService.CallHttp.
 */
using System.Threading;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using MobilKredit.Symenex.Models;
using MobilKredit.Symenex.Services;
using MobilKredit.Models;
using Xamarin.Forms;

namespace MobilKredit.Services
{
    public class LoginMethodService
    {
        #region Constructor, Properties, Fields

        private readonly HttpClientCallerService _httpClientCallerService;
        private IOrderingProxy _orderingProxy;
        private OidcClient _client;
        private LoginResult _result;

        public OidcLoginSettingsItem Oidc { get; private set; }

        /// <summary>
        /// Oidc and _result start null, so LoginOidc needs a successful GetOidcMethodAsync first,
        /// and LogoutOidc returns null until a login has completed.
        /// </summary>
        public LoginMethodService(IOrderingProxy orderingProxy, HttpClientCallerService httpClientCallerService)
        {
            _httpClientCallerService = httpClientCallerService;

            _orderingProxy = orderingProxy;
            Oidc = null;
            _result = null;
        }

        #endregion Constructor, Properties, Fields

        public async System.Threading.Tasks.Task<bool> GetOidcMethodAsync(CancellationToken token)
        {
            var dtoData = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetOidcLoginSettings(token));

            // A null response leaves Oidc unchanged and reports false.
            if (dtoData == null) return false;

            Oidc = new OidcLoginSettingsItem(dtoData.OidcUri, dtoData.ClientId, dtoData.ClientSecret, dtoData.Scope,
                dtoData.RedirectUri, dtoData.PrefixLogin);
            
            return true;
        }

        public async System.Threading.Tasks.Task<LoginResult> LoginOidc(CancellationToken token)
        {
            var browser = DependencyService.Get<IBrowser>();

            var url = Oidc.OidcUri;
            // Builds the discovery address from OidcUri. A value ending in "/" gets
            // ".well-known/openid-configuration/" appended; otherwise a slash is inserted first,
            // so both forms end up with a single separator.
            if (url[url.Length - 1] == '/') url += ".well-known/openid-configuration/";
            else url += "/.well-known/openid-configuration/";

            var options = new OidcClientOptions
            {
                Authority = url,
                ClientId = Oidc.ClientId,
                ClientSecret = Oidc.ClientSecret,
                Scope = Oidc.Scope,
                RedirectUri = Oidc.RedirectUri,
                PostLogoutRedirectUri = "https://id.identity-provider.example/mobilkredit/logout",
                Browser = browser
            };

            _client = new OidcClient(options);

            LoginResult result = await _httpClientCallerService.CallHttp(async () => await _client.LoginAsync(new LoginRequest(), token));

            // Kept so that LogoutOidc can send its identity token as the logout hint.
            _result = result;
            return result;
        }

        public async System.Threading.Tasks.Task<LogoutResult> LogoutOidc()
        {
            if (_result == null) return null;
            var requestLogOut = new LogoutRequest{IdTokenHint = _result.IdentityToken};

            LogoutResult result = await _httpClientCallerService.CallHttp(async () => await _client.LogoutAsync(requestLogOut));


            // Cleared so that a repeated logout returns null without another call.
            _result = null;
            return result;
        }
    }
}
