/*
 * Fetches public configuration data over unauthenticated HTTP GET and deserializes each JSON body
 * into the requested type: the installation list, service info, or one installation's info. Each
 * public method only builds a relative path, and GetJsonAsync supplies the GET action. The outer
 * CallClientWithResultAsync creates and disposes a client. The inner one builds the full URI and
 * runs the request under a retry policy. Inside that policy, ICatchException turns 400 and 500
 * responses into exceptions before EnsureSuccessStatusCode rejects any other failure status. The
 * parameterless constructor leaves every dependency unset.
 */
using Symenex.Common.Services.Http;
using Symenex.HttpClientMobile;
using MobilKredit.Symenex.Models;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace MobilKredit.Symenex.Services
{
	public class CentralConfigService : ICentralConfigService
	{
		private readonly IHttpClientFactory _httpClientFactory;
		private readonly ICatchException _catchException;
		private readonly PolicyClientFactory _policyClientFactory;
		private readonly IServerConfigProvider _serverConfigProvider;

		/// <summary>
		/// The base address ends with a slash, so relative paths are joined by plain concatenation;
		/// "system/info" is appended directly after "config.svc/".
		/// </summary>
		private string _serverAddress = "https://configservice.example/config.svc/";

		public CentralConfigService(IHttpClientFactory httpClientFactory, ICatchException catchException, PolicyClientFactory policyClientFactory, IServerConfigProvider serverConfigProvider)
		{
			_httpClientFactory = httpClientFactory;
			_catchException = catchException;
			_policyClientFactory = policyClientFactory;
			_serverConfigProvider = serverConfigProvider;
		}

		public CentralConfigService()
		{
		}

		public async Task<Collection<OperatorDto>> GetPublicInstallationInfos(CancellationToken token)
		{
			var uri = "installations";
			return await GetJsonAsync<Collection<OperatorDto>>(uri, token);
		}

		public async Task<ServiceInfoItemDto> GetServiceInfo(CancellationToken token)
		{
			var uri = "system/info";
			return await GetJsonAsync<ServiceInfoItemDto>(uri, token);
		}

		public async Task<InstallationInfoDto> GetInstallationInfo(string operatorKey, CancellationToken token)
		{
			var uri = "installations?idInstallation=" + operatorKey;
			return await GetJsonAsync<InstallationInfoDto>(uri, token);
		}

		private async Task<TResult> GetJsonAsync<TResult>(string relativeAddress, CancellationToken token)
		{
			return await CallClientWithResultAsync<TResult>(
				relativeAddress,
				token,
				(httpClient, uri, t) => httpClient.GetAsync(uri, t));
		}

		private async Task<TResult> CallClientWithResultAsync<TResult>(string relativeAddress, CancellationToken token, Func<HttpClient, Uri, CancellationToken, Task<HttpResponseMessage>> serverAction)
		{
			// The client is disposed only after the inner call has finished, including reading the
			// response body, so the content stays readable.
			using (var httpClient = _httpClientFactory.CreateWithoutAuth())
			{
				return await CallClientWithResultAsync<TResult>(httpClient, relativeAddress, token, serverAction);
			}
		}

		private async Task<TResult> CallClientWithResultAsync<TResult>(HttpClient httpClient, string relativeAddress, CancellationToken token, Func<HttpClient, Uri, CancellationToken, Task<HttpResponseMessage>> serverAction)
		{
			var serverUri = new Uri(_serverAddress + relativeAddress);

			// A new policy is built on every call from the configured timeout.
			var retryPolicy = _policyClientFactory.CreatePolicy(_serverConfigProvider.Timeout, 2);

			// Before each attempt the lambda checks for cancellation. Exceptions from
			// CatchStatusCode or EnsureSuccessStatusCode leave the lambda and reach the policy, so
			// a failed status is handled as a failed attempt and not returned as a response.
			var response = await retryPolicy.ExecuteAsync(async t =>
			{
				t.ThrowIfCancellationRequested();
				var result = await serverAction(httpClient, serverUri, t);

				await _catchException.CatchStatusCode(result);

				result.EnsureSuccessStatusCode();
				return result;
			}, token, true);

			var responseContent = await response.Content.ReadAsStringAsync();
			// An empty or literal null body deserializes to default(TResult) instead of throwing.
			return JsonConvert.DeserializeObject<TResult>(responseContent);
		}
	}
}
