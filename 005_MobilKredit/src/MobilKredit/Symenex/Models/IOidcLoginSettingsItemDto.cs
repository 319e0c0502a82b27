/*
 * Read-only OIDC client settings: provider URI, client id and secret, scope, redirect URI and
 * login prefix.
 */
namespace MobilKredit.Symenex.Models
{
    public interface IOidcLoginSettingsItemDto
    {
        string OidcUri { get; }
        string ClientId { get; }
        string ClientSecret { get; }
        string Scope { get; }
        string RedirectUri { get; }
        string PrefixLogin { get; }
    }
}
