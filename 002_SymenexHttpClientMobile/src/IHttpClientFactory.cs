/*
 * Contract for creating HttpClient instances with or without a session token, plus the header
 * values and shared handler the implementation uses.
 */
using System.Net.Http;

namespace Symenex.HttpClientMobile
{
    public interface IHttpClientFactory
    {
        HttpClient CreateWithAuth(string sessionToken);
        HttpClient CreateWithoutAuth();
        void SetHttpClientService(string keyProvider);
        HttpMessageHandler GetProviderHttpHandler();
        string Language { get; set; }
        string VersionApplication { get; set; }
        string OsVersion { get; set; }
        string ApiKey { get; set; }
        string UserAgent { get; set; }
    }
}
