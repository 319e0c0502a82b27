using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.OidcClient.Browser;
using Xamarin.Essentials;

namespace MobilKredit.Droid.Services
{
    /// <summary>
    /// The OIDC client's browser: the sign-in page opens in the system browser (WebAuthenticator),
    /// which hands back the redirect to the callback address. Closing the browser cancels.
    /// </summary>
    public class WebAuthenticatorBrowser : IBrowser
    {
        public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
        {
            try
            {
                var result = await WebAuthenticator.AuthenticateAsync(new Uri(options.StartUrl), new Uri(options.EndUrl));
                return new BrowserResult
                {
                    ResultType = BrowserResultType.Success,
                    Response = options.EndUrl + "?" + string.Join("&", result.Properties.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value))),
                };
            }
            catch (TaskCanceledException)
            {
                return new BrowserResult { ResultType = BrowserResultType.UserCancel };
            }
        }
    }
}
