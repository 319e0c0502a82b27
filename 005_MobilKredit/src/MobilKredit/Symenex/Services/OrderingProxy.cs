/*
 * Calls the ordering server's HTTP API. Most public methods build a relative address, usually
 * prefixed by the session name that login returned, and hand it to a GET, PUT, POST or DELETE
 * helper. By default the helpers create an HttpClient authenticated with a token built from the
 * stored user name and password, and join the address to the configured server URI. They run the
 * request under a policy from PolicyClientFactory, give the response to ICatchException, require a
 * success status and deserialize the JSON body into the requested type. LoginAsync or
 * LoginByCardAsync must run first to store credentials and the session name, and LogoutAsync
 * clears that name, so one instance serves one login at a time.
 */
using Symenex.Common.Services.Http;
using Symenex.HttpClientMobile;
using MobilKredit.Symenex.Models;
using Newtonsoft.Json;
using Ordering.Domain.Models;
using Polly;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace MobilKredit.Symenex.Services
{
    public class OrderingProxy : IOrderingProxy
    {
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IServerConfigProvider _serverConfigProvider;
        private readonly ICatchException _catchException;
        /// <summary>
        /// Set by the login methods and read whenever an authenticated client is created to build
        /// the session token, so both must be set before the login POST itself is sent.
        /// </summary>
        private string _username;
        private string _password;
        /// <summary>
        /// Holds the last address given to PutAsync, PostAsync or DeleteAsync, or the one passed to
        /// the single-argument constructor.
        /// </summary>
        private string _relativeAddress;
        /// <summary>
        /// Lazy, so the logger is resolved only when the first debug line is written.
        /// </summary>
        private readonly Lazy<ILogger<OrderingProxy>> _logger;
        private readonly SessionTokenService _sessionTokenService;
        private readonly PolicyClientFactory _policyClient;
        /// <summary>
        /// Starts at 0 and rises by one on each read of CallCount.
        /// </summary>
        private int _callCount;
        /// <summary>
        /// Session name returned by login; null before login and after a successful logout, and
        /// read through SessionName.
        /// </summary>
        private string _sessionName;


        public OrderingProxy(
            IHttpClientFactory httpClientFactory, 
            IServerConfigProvider serverConfigProvider, 
            ICatchException catchException, 
            SessionTokenService sessionTokenService,
            PolicyClientFactory policyClient,
            Lazy<ILogger<OrderingProxy>> logger)
        {
            _logger = logger;
            _sessionTokenService = sessionTokenService;
            _policyClient = policyClient;
            _httpClientFactory = httpClientFactory;
            _serverConfigProvider = serverConfigProvider;
            _catchException = catchException;
            _callCount = 0;
        }

        /// <summary>
        /// Sets only the relative address and leaves every injected dependency unassigned.
        /// </summary>
        public OrderingProxy(string relativeAddress) => _relativeAddress = relativeAddress;

        /// <summary>
        /// Each read increments the counter before returning it, so the first read gives 1 and the
        /// second gives 2.
        /// </summary>
        private int CallCount
        {
            get
            {
                _callCount++;
                return _callCount;
            }
        }

        private string SessionName
        {
            get
            {
                // Guards every session-scoped address: before login or after LogoutAsync, building
                // such an address throws InvalidOperationException before any request is sent.
                if (_sessionName == null)
                    throw new InvalidOperationException("Session dosud není zadána. Nejprve je potřeba zavolat metodu Login");

                return _sessionName;
            }
            set => _sessionName = value;
        }

        public async Task<Collection<CampaignQuestionItemDto>> GetCampaignsAllAsync(CancellationToken token)
        {
            var uri = $"{SessionName}/campaigns";

            return await GetJsonAsync<Collection<CampaignQuestionItemDto>>(uri, token);
        }

        public async Task<CampaignQuestionItemDto> SetAnswerAsync(int idQuestion, int idAnswer, CancellationToken token)
        {
            // The question and answer ids travel only in the query string; PostAsync sends no body
            // here.
            var uri = $"{SessionName}/campaigns?idQuestion={idQuestion}&idAnswer={idAnswer}";

            return await PostAsync<CampaignQuestionItemDto>(uri, token);
        }

        public async Task<Collection<AccountHistoryItemDto>> GetAccountHistoryAsync(DateTime startDate, DateTime endDate, CancellationToken token)
        {
            // The 's' format writes both dates as yyyy-MM-ddTHH:mm:ss regardless of culture, so
            // the server always gets one layout; the canteen, sales slip and receivables calls use
            // the same pattern.
            var uri = $"{SessionName}/account/history?startDate={startDate:s}&endDate={endDate:s}";

            return await GetJsonAsync<Collection<AccountHistoryItemDto>>(uri, token);
        }

        public async Task<Collection<CanteenDto>> GetCanteensAsync(DateTime date, CancellationToken token)
        {
            var uri = $"{SessionName}/canteens?date={date:s}";

            return await GetJsonAsync<Collection<CanteenDto>>(uri, token);
        }

        public async Task<Collection<SalesSlipItemDto>> GetSalesSlips(DateTime startDate, DateTime endDate, CancellationToken token)
        {
            var uri = $"{SessionName}/salesslips?startDate={startDate:s}&endDate={endDate:s}";

            return await GetJsonAsync<Collection<SalesSlipItemDto>>(uri, token);
        }

        public async Task<string> GetSalesSlipPreview(long salesSlipNumber, CancellationToken token)
        {
            var uri = $"/{SessionName}/salesslips/preview?salesSlipNumber={salesSlipNumber}";

            return await GetJsonAsync<string>(uri, token);
        }

        public async Task<Collection<MenuItemDto>> GetMenuAsync(DateTime date, short idCanteen, CancellationToken token)
        {
            var uri = $"{SessionName}/menu?date={date:s}&idCanteen={idCanteen}";

            return await GetJsonAsync<Collection<MenuItemDto>>(uri, token);
        }

        public async Task<Collection<MenuDetailItemDto>> GetMenuDetailAsync(int idMenuItem, CancellationToken token)
        {
            var uri = $"{SessionName}/menu/detail?idMenuItem={idMenuItem}";

            return await GetJsonAsync<Collection<MenuDetailItemDto>>(uri, token);
        }

        public async Task<AccountBalanceDto> AccountBalance(CancellationToken token)
        {
            var uri = $"{SessionName}/account/balance";

            return await GetJsonAsync<AccountBalanceDto>(uri, token);
        }

        public async Task<byte[]> GetMenuImageAsync(int idMenuItem, CancellationToken token, double sizeX = 0, double sizeY = 0,
            int quality = 3)
        {
            // Sizes are appended only when non-zero and quality always; for example, idMenuItem 7,
            // sizeX 200, sizeY 0 and quality 3 give
            // {session}/menu/image?idMenuItem=7&sizeX=200&quality=3.
            var uri = $"{SessionName}/menu/image?idMenuItem={idMenuItem}";

            if (sizeX != 0)
                uri += $"&sizeX={sizeX}";
            if (sizeY != 0)
                uri += $"&sizeY={sizeY}";
            uri += $"&quality={quality}";

            // Unlike the shared helpers, this request runs once without the retry policy or
            // ICatchException, throws HttpRequestException on a non-success status and returns the
            // raw bytes instead of JSON.
            using (var httpClient = _httpClientFactory.CreateWithAuth(_sessionTokenService.CreateSessionToken(_username, _password)))
            {
                var serverUri = new Uri(_serverConfigProvider.ServerUri + "/" + uri);
                var response = await httpClient.GetAsync(serverUri, token);
                response.EnsureSuccessStatusCode();

                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        public async Task<Collection<OrderingDate>> GetOrderingDatesAsync(CancellationToken token)
        {
            return await GetJsonAsync<Collection<OrderingDate>>($"{SessionName}/dates", token);
        }

        public async Task<ServiceInfoItemDto> GetServiceInfoAsync(CancellationToken token)
        {
            // Uses a client without authentication and an address without a session name, so this
            // call needs neither login nor stored credentials; the client is disposed once the
            // shared helper returns.
            using (var httpClient = _httpClientFactory.CreateWithoutAuth())
                return await CallClientWithResultAsync<ServiceInfoItemDto>(httpClient, "system/info", token, (client, uri, cts) => client.GetAsync(uri, cts));
        }

        public async Task<SystemSettingsItemDto> GetSystemSettingsAsync(CancellationToken token)
        {
            // No session prefix, but the request still uses the authenticated client built from
            // whatever credentials are stored.
            return await GetJsonAsync<SystemSettingsItemDto>("system/settings", token);
        }

        public async Task<Collection<PictogramItemDto>> GetPictogramsAsync(CancellationToken token)
        {
            return await GetJsonAsync<Collection<PictogramItemDto>>("system/pictograms", token);
        }

        public async Task<UserInfoDto> GetUserInfoAsync(CancellationToken token)
        {
            return await GetJsonAsync<UserInfoDto>($"{SessionName}/account/info", token);
        }

        public async Task<bool> IsExistSession(CancellationToken token = default(CancellationToken))
        {
            // Any failure maps to false: no session (the SessionName guard), a failed request or
            // status, cancellation or failed deserialization; the result is true only when the
            // server returns a non-null user info.
            try
            {
                var info = await GetUserInfoAsync(token);
                return info != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public async Task<OrderItemDto> InsertOrderAsync(int idMenuItem, CancellationToken token)
        {
            var uri = $"{SessionName}/orders?idMenuItem={idMenuItem}";
            return await PutAsync<OrderItemDto>(uri, token);
        }

        public async Task<OrderItemDto> ChangeAltOrCanteenOfOrderAsync(int idOrder, DateTime date, short alternative, short idCanteen, CancellationToken token)
        {
            var uri = $"{SessionName}/orders/change?idOrder={idOrder}&date={date}&alternative={alternative}&idCanteen={idCanteen}";
            return await PutAsync<OrderItemDto>(uri, token);
        }

        public async Task<PaymentItemDto> ChargeAccountAsync(decimal amount, string language, CancellationToken token)
        {
            // The amount is formatted without the device's culture, so the decimal separator is
            // always a dot.
            var uri = $"{SessionName}/account/charge?amount={amount.ToString(CultureInfo.InvariantCulture)}&language={language}";
            return await PutAsync<PaymentItemDto>(uri, token);
        }

        public async Task<IEnumerable<CanteenDto>> GetCanteensByOrderId(DateTime date, int orderId, CancellationToken token)
        {
            var uri = $"{SessionName}/canteens/alt?date={date}&orderId={orderId}";
            return await GetJsonAsync<IEnumerable<CanteenDto>>(uri, token);
        }

        public async Task<Collection<OrderItemDto>> GetOrdersAsync(short? idCanteen, DateTime? startDate, DateTime? endDate, CancellationToken token)
        {
            // idCanteen is always present and a null leaves it empty, while absent dates are left
            // out; for example, a null idCanteen with only startDate set gives
            // {session}/orders?idCanteen=&startDate=...
            var uri = $"{SessionName}/orders?idCanteen={idCanteen}";
            if (startDate.HasValue)
                uri = uri + $"&startDate={startDate.Value:yyyy-MM-ddTHH:mm:ss}";
            if (endDate.HasValue)
                uri = uri + $"&endDate={endDate.Value:yyyy-MM-ddTHH:mm:ss}";

            return await GetJsonAsync<Collection<OrderItemDto>>(uri, token);
        }

        public async Task CancelOrderAsync(int idOrder, CancellationToken token)
        {
            // The DELETE response has no result to read, so it goes through CallClientAsync, which
            // checks only the status.
            await DeleteAsync($"{SessionName}/orders?idOrder={idOrder}", token);
        }

        public async Task<string> LoginByCardAsync(string cardNumber, string username, string password, CancellationToken token)
        {
            // Credentials are stored before the POST because its authenticated client is built
            // from them; the POST has no body, only the card number in the query.
            _username = username;
            _password = password;

            // The body must be a JSON string, which becomes the session name prefixed to later
            // addresses.
            var result = await PostAsync<string>("login?cardNumber=" + cardNumber, token);
            _sessionName = result;
            return result;
        }

        /// <summary>
        /// Follows the same order as LoginByCardAsync: store credentials, post to login, then keep
        /// the returned session name.
        /// </summary>
        public async Task<string> LoginAsync(string username, string password, CancellationToken token)
        {
            _username = username;
            _password = password;

            var result = await PostAsync<string>("login", token);

            SessionName = result;

            return result;
        }

        public async Task LogoutAsync(CancellationToken token)
        {
            // Reading SessionName here means that logging out without a session throws before any
            // request is sent.
            await CallClientAsync($"{SessionName}/logout", token, (httpClient, uri, cts) =>
                httpClient.PostAsync(uri, null, cts));

            // Cleared only after the logout request succeeded; if that request throws, the old
            // session name stays in place.
            _sessionName = null;
        }

        private async Task<TResult> GetJsonAsync<TResult>(string relativeAddress, CancellationToken token)
        {
            return await CallClientWithResultAsync<TResult>(relativeAddress, token, ((httpClient, uri, cts) =>
                    httpClient.GetAsync(uri, cts)));
        }

        /// <summary>
        /// Stores the address, then sends the optional content (null by default) through the
        /// authenticated wrapper and reads the response as TResult.
        /// </summary>
        private async Task<TResult> PutAsync<TResult>(string relativeAddress, CancellationToken token, HttpContent httpContent = null)
        {
            _relativeAddress = relativeAddress;
            return await CallClientWithResultAsync<TResult>(relativeAddress, token, ((httpClient, uri, cts) =>
                    httpClient.PutAsync(uri, httpContent, cts)));
        }

        /// <summary>
        /// Same as PutAsync but with POST; the login, campaign answer and GDPR permission calls
        /// pass no content.
        /// </summary>
        private async Task<TResult> PostAsync<TResult>(string relativeAddress, CancellationToken token,
            HttpContent content = null)
        {
            _relativeAddress = relativeAddress;
            return await CallClientWithResultAsync<TResult>(relativeAddress, token, ((httpClient, uri, cts) =>
                    httpClient.PostAsync(uri, content, cts)));
        }

        private async Task DeleteAsync(string relativeAddress, CancellationToken token = default(CancellationToken))
        {
            _relativeAddress = relativeAddress;

            await CallClientAsync(relativeAddress, token, ((httpClient, uri, cts) =>
                    httpClient.DeleteAsync(uri, token)));
        }

        /// <summary>
        /// Creates a fresh authenticated client for each call from the stored credentials and
        /// disposes it once the inner overload has read the response.
        /// </summary>
        private async Task<TResult> CallClientWithResultAsync<TResult>(string relativeAddress,
            CancellationToken token,
            Func<HttpClient, Uri, CancellationToken, Task<HttpResponseMessage>> serverAction)
        {
            using (var httpClient = _httpClientFactory.CreateWithAuth(_sessionTokenService.CreateSessionToken(_username, _password)))
                return await CallClientWithResultAsync<TResult>(httpClient, relativeAddress, token, serverAction);
        }

        /// <summary>
        /// Shared core for calls that return a result; the client comes from the caller so
        /// GetServiceInfoAsync can pass an unauthenticated one.
        /// </summary>
        private async Task<TResult> CallClientWithResultAsync<TResult>(HttpClient httpClient, string relativeAddress,
            CancellationToken token,
            Func<HttpClient, Uri, CancellationToken, Task<HttpResponseMessage>> serverAction)
        {
            string url = _serverConfigProvider.ServerUri.ToString();

            // The server URI text and the relative address are joined with one slash, so relative
            // addresses are written without a leading slash.
            var serverUri = new Uri(url + "/" + relativeAddress);

            _logger.Value.LogDebug($"Calling {serverUri}");

            // A new policy is built for each call from the configured timeout and 2; the lambda
            // below is the work it runs.
            var retryPolicy = _policyClient.CreatePolicy(_serverConfigProvider.Timeout, 2);
            var response = await retryPolicy.ExecuteAsync(async (t) =>
            {
                // Checks the token the policy passes in at the start of each run, so a cancelled
                // call stops before sending.
                t.ThrowIfCancellationRequested();

                var result = await serverAction(httpClient, serverUri, t);

                // ICatchException sees each raw response first; EnsureSuccessStatusCode then
                // throws HttpRequestException for any non-success status it lets through.
                await _catchException.CatchStatusCode(result);

                result.EnsureSuccessStatusCode();

                return result;
            }, token, true);

            // Deserializes straight from the content stream with default serializer settings; when
            // TResult is string, the body must be a quoted JSON string, as the login calls expect.
            var serializer = new JsonSerializer();
            using (var stream = await response.Content.ReadAsStreamAsync())
            using (var reader = new StreamReader(stream))
            using (var json = new JsonTextReader(reader))
                return serializer.Deserialize<TResult>(json);
        }

        /// <summary>
        /// Follows the same request path as the result-returning helpers, with its own
        /// authenticated client, but never reads the body, so success rests on the status check
        /// alone.
        /// </summary>
        private async Task CallClientAsync(string relativeAddress, CancellationToken token,
            Func<HttpClient, Uri, CancellationToken, Task<HttpResponseMessage>> serverAction)
        {
            using (var httpClient = _httpClientFactory.CreateWithAuth(_sessionTokenService.CreateSessionToken(_username, _password)))
            {
                // ServerUri?.ToString() turns a missing server URI into an empty prefix instead of
                // throwing at this point.
                var serverUri = new Uri(_serverConfigProvider.ServerUri?.ToString() + "/" + relativeAddress);
                _logger.Value.LogDebug($"Calling {serverUri}");
                var retryPolicy = _policyClient.CreatePolicy(_serverConfigProvider.Timeout, 2);
                await retryPolicy.ExecuteAsync(async (t) =>
                {
                    t.ThrowIfCancellationRequested();
                    var result = await serverAction(httpClient, serverUri, t).ConfigureAwait(false);
                    await _catchException.CatchStatusCode(result);
                    result.EnsureSuccessStatusCode();
                    return result;
                }, token);
            }
        }

        public async Task<bool> CancelGdprPermissionAsync(bool endNutrition, CancellationToken token)
        {
            // endNutrition is written as bool text, so true gives endNutrition=True; the response
            // body is read as a JSON bool.
            var uri = $"{SessionName}/cancelGdprPermission?endNutrition={endNutrition}";
            return await PostAsync<bool>(uri, token);
        }

        public async Task<bool> AddGdprPermissionAsync(CancellationToken token)
        {
            var uri = $"{SessionName}/addGdprPermission";
            return await PostAsync<bool>(uri, token);
        }

        public async Task<OidcLoginSettingsItemDto> GetOidcLoginSettings(CancellationToken token)
        {
            // Needs no session name, so it does not depend on the SessionName guard.
            return await GetJsonAsync<OidcLoginSettingsItemDto>("system/oidcLoginSettings", token);
        }

        public async Task<GdprModelDto> GetGdprModelAsync(CancellationToken token)
        {
            return await GetJsonAsync<GdprModelDto>($"{SessionName}/gdprInfo", token);
        }

        public async Task<GdprPermissionModelDto> GetGdprPermissionAsync(CancellationToken token)
        {
            return await GetJsonAsync<GdprPermissionModelDto>($"{SessionName}/gdprPermission", token);
        }

        public async Task<Collection<AccommodationReceivablesDto>> GetAccommodationReceivables(DateTime startDate, DateTime endDate, CancellationToken token)
        {
            var uri = $"{SessionName}/accommodation/receivables?startDate={startDate:s}&endDate={endDate:s}";
            return await GetJsonAsync<Collection<AccommodationReceivablesDto>>(uri, token);
        }

        public async Task<bool> IsUserInAccommodation(CancellationToken token)
        {
            var uri = $"{SessionName}/accommodation/checkUser";
            return await GetJsonAsync<bool>(uri, token);
        }

        public async Task<Collection<SmsMessagesDto>> GetSmsMessages(CancellationToken token)
        {
            var uri = $"{SessionName}/getSmsMessages";
            return await GetJsonAsync<Collection<SmsMessagesDto>>(uri, token);
        }

        public async Task<DateTime?> SetSmsMessageAsReaded(int messageId, bool readed, CancellationToken token)
        {
            // readed is written as True or False, and a JSON null body yields a null result.
            var uri = $"{SessionName}/setSmsMessageAsReaded?messageId={messageId}&readed={readed}";
            return await GetJsonAsync<DateTime?>(uri, token);
        }

        public async Task<bool> IsUnreadSmsMessages(CancellationToken token)
        {
            var uri = $"{SessionName}/isUnreaded";
            return await GetJsonAsync<bool>(uri, token);
        }
    }
}
