/*
 * OIDC login settings fetched by GetOidcLoginSettings from system/oidcLoginSettings, an address
 * that needs no session name.
 */
namespace MobilKredit.Symenex.Models
{
    public class OidcLoginSettingsItemDto : IOidcLoginSettingsItemDto
    {
        public string OidcUri { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string Scope { get; set; }

        public string RedirectUri { get; set; }

        public string PrefixLogin { get; set; }
    }
}
