// Stand-in for Xamarin.Essentials' WebAuthenticator on the stand-in device: the phone's browser opens the address and follows its redirects to the callback address.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class WebAuthenticator
    {
        /// <summary>
        /// The browser opens the address (the device shows it, as the Launcher's) and follows the
        /// redirects until one leads to the callback address, whose parameters are the result. A page
        /// that leads nowhere waits for a user who closes the browser: the sign-in is cancelled.
        /// </summary>
        public static async Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl)
        {
            await Launcher.TryOpenAsync(url);
            using (var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                for (var address = url; ;)
                {
                    using (var response = await browser.GetAsync(address))
                    {
                        if (response.Headers.Location == null)
                            throw new TaskCanceledException("The user closed the browser.");
                        address = new Uri(address, response.Headers.Location);
                    }
                    if (address.GetLeftPart(UriPartial.Path) == callbackUrl.GetLeftPart(UriPartial.Path))
                        return new WebAuthenticatorResult(address);
                }
            }
        }
    }

    public class WebAuthenticatorResult
    {
        /// <summary>
        /// The parameters of the callback address, from its query and its fragment.
        /// </summary>
        public WebAuthenticatorResult(Uri uri)
        {
            foreach (var pair in (uri.Query.TrimStart('?') + "&" + uri.Fragment.TrimStart('#')).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                Properties[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
            }
        }

        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }
}
