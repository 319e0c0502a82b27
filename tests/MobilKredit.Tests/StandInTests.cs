using System;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using MobilKredit.Symenex.Services;
using OrderingServer;
using Symenex.Common.Services.Http;
using Symenex.HttpClientMobile;
using Xamarin.Android.Net;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

// Xamarin.Forms and the device's hosts setting are process-wide, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobilKredit.Tests
{
	/// <summary>
	/// Runs the stand-in server in-process on a free loopback port, and builds the proxies as the app's
	/// container does, with the device's network (AndroidClientHandler) pointing the app's host names at it.
	/// </summary>
	public abstract class StandInTests : IAsyncLifetime
	{
		private WebApplication _server;
		protected readonly ServerConfigProvider ServerConfig = new ServerConfigProvider();
		private readonly PolicyClientFactory _policy = new PolicyClientFactory(NullLogger<PolicyClientFactory>.Instance);

		static StandInTests()
		{
			// DependencyService looks up the platform's assemblies before it answers.
			Device.PlatformServices = DispatchProxy.Create<IPlatformServices, AssembliesOnly>();
			DependencyService.RegisterSingleton<IHttpClientHandlerFactory>(new DeviceNetwork());
		}

		public async Task InitializeAsync()
		{
			_server = await Server.StartAsync("--urls", "http://127.0.0.1:0");
			var address = new Uri(_server.Urls.First()).Authority;
			Environment.SetEnvironmentVariable(AndroidClientHandler.HostsVariable, $"configservice.example={address}");
		}

		public async Task DisposeAsync() => await _server.DisposeAsync();

		/// <summary>
		/// The headers the app's SetHttpInfo gives the factory.
		/// </summary>
		private static HttpClientFactory Http() =>
			new HttpClientFactory { Language = "cs", ApiKey = "", UserAgent = "Client/MobilKredit2 ClientVersion/2.0 OSVersion/14" };

		protected CentralConfigService Config() => new CentralConfigService(Http(), new CatchException(), _policy, ServerConfig);

		protected OrderingProxy Proxy() =>
			new OrderingProxy(Http(), ServerConfig, new CatchException(), new SessionTokenService(), _policy,
				new Lazy<ILogger<OrderingProxy>>(() => NullLogger<OrderingProxy>.Instance));

		/// <summary>
		/// Points the proxy at the provider's ordering address, as the app does after choosing a provider.
		/// </summary>
		protected async Task<OrderingProxy> ProviderAsync(string key)
		{
			ServerConfig.Configure((await Config().GetInstallationInfo(key, default)).ServerUrl);
			return Proxy();
		}

		public class AssembliesOnly : DispatchProxy
		{
			protected override object Invoke(MethodInfo method, object[] args) =>
				method.Name == nameof(IPlatformServices.GetAssemblies) ? AppDomain.CurrentDomain.GetAssemblies() : throw new NotSupportedException(method.Name);
		}

		private class DeviceNetwork : IHttpClientHandlerFactory
		{
			public HttpMessageHandler CreateHttpClientHandler() => new AndroidClientHandler();
		}
	}
}
