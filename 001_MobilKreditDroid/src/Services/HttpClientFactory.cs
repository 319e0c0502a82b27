/*
 * Factory that returns a new AndroidHttpClientHandler on every call, serving as the message
 * handler for HTTP clients built through this interface.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using Symenex.Common.Services.Http;

namespace MobilKredit.Droid.Services
{
    public class HttpClientFactory : IHttpClientHandlerFactory
    {
        public HttpMessageHandler CreateHttpClientHandler()
        {
            return new AndroidHttpClientHandler();
        }
    }
}
