/*
 * Builds preconfigured HttpClient instances that share one platform message handler, resolved
 * through Xamarin's DependencyService when the factory is constructed. The header properties are
 * read each time a client is created, so they must be set before calling CreateWithAuth or
 * CreateWithoutAuth, and later changes affect only clients created afterwards.
 */
using System.Net.Http;
using Symenex.Common.Services.Http;
using Xamarin.Forms;

namespace Symenex.HttpClientMobile
{
    public class HttpClientFactory : IHttpClientFactory
    {
        /// <summary>
        /// Created once per factory and shared by every client it creates.
        /// </summary>
        private HttpMessageHandler _handler;
        public HttpClientFactory()
        {
            IHttpClientHandlerFactory httpClientHandlerFactory = DependencyService.Get<IHttpClientHandlerFactory>();
            _handler = httpClientHandlerFactory.CreateHttpClientHandler();
        }

        public void SetHttpClientService(string keyProvider)
        {
        }

        public HttpMessageHandler GetProviderHttpHandler()
        {
            return _handler;
        }

        public string Language { get; set; }
        public string VersionApplication { get; set; }
        public string OsVersion { get; set; }
        public string ApiKey { get; set; }
        public string UserAgent { get; set; }

        public HttpClient CreateWithoutAuth()
        {
            return CreateClient();
        }

        public HttpClient CreateWithAuth(string sessionToken)
        {
            return CreateClient(sessionToken);
        }

        private HttpClient CreateClient(string sessionToken = null)
        {
            // Passing false keeps the shared handler alive when a client is disposed, so other
            // clients using it keep working.
            var httpClient = new HttpClient(_handler, false);
            if (sessionToken != null)
            {
                // The token is appended as it is after the Basic scheme, with no encoding.
                httpClient.DefaultRequestHeaders.Add(
                    "authorization",
                    "Basic " + sessionToken
                );
            }

            httpClient.DefaultRequestHeaders.Add("cache-control", "no-cache");
            httpClient.DefaultRequestHeaders.Add("accept", "application/json");
            httpClient.DefaultRequestHeaders.Add("accept-language", Language);
            httpClient.DefaultRequestHeaders.Add("user-agent", UserAgent);
            httpClient.DefaultRequestHeaders.Add("apikey", ApiKey);
            return httpClient;
        }
    }
}
