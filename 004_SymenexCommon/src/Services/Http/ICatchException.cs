/*
 * Contract for an asynchronous handler that inspects an HTTP response's status code.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Symenex.Common.Services.Http
{
    public interface ICatchException
    {
        Task CatchStatusCode(HttpResponseMessage response);
    }
}
