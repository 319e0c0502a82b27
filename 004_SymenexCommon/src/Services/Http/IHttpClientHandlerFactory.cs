/*
 * Contract for a factory that creates the HttpMessageHandler an HTTP client is built on.
 */
using System.Net.Http;

namespace Symenex.Common.Services.Http
{
    public interface IHttpClientHandlerFactory
    {
        HttpMessageHandler CreateHttpClientHandler();
    }
}
