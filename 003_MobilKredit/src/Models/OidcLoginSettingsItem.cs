/*
 * Read-only OpenID Connect login configuration: provider URI, client id and secret, scope,
 * redirect URI and a login prefix, each fixed by the constructor.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Services;

namespace MobilKredit.Models
{
    public class OidcLoginSettingsItem : IOidcLoginSettingsItemDto
    {
        /// <summary>
        /// Values are stored as given, with none validated or defaulted, so null arguments remain
        /// null.
        /// </summary>
        public OidcLoginSettingsItem(string oidcUri,
            string clientId,
            string clientSecret,
            string scope,
            string redirectUri,
            string prefixLogin)
        {
            OidcUri = oidcUri;
            ClientId = clientId;
            ClientSecret = clientSecret;
            Scope = scope;
            RedirectUri = redirectUri;
            PrefixLogin = prefixLogin;
        }

        public string OidcUri
        {
            get;
        }

        public string ClientId
        {
            get;
        }

        public string ClientSecret
        {
            get;
        }

        public string Scope
        {
            get;
        }

        public string RedirectUri
        {
            get;
        }

        public string PrefixLogin
        {
            get;
        }
    }
}
