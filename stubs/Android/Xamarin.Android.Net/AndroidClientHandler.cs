// Stands in for Xamarin.Android.Net.AndroidClientHandler: the device's network, which finds each host in the device's hosts setting.
using System;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Javax.Net.Ssl;

namespace Xamarin.Android.Net
{
	/// <summary>
	/// Sends a request for a host listed in DEVICE_HOSTS ("host=ip:port;host2=ip:port") to that address
	/// as plain http, keeping the host name in the Host header and marking https with X-Forwarded-Proto.
	/// A host not listed does not resolve.
	/// </summary>
	public class AndroidClientHandler : HttpClientHandler
	{
		public const string HostsVariable = "DEVICE_HOSTS";

		protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			var uri = request.RequestUri;
			if (Resolve(uri.Host) == null)
				throw new HttpRequestException($"No such host is known ({uri.Host}:{uri.Port})", new SocketException((int)SocketError.HostNotFound));
			if (uri.Scheme == Uri.UriSchemeHttps)
			{
				// The peer of the loopback hop is the host name asked for; a subclass's verifier checks it.
				var verifier = GetSSLHostnameVerifier(null);
				if (verifier != null && !verifier.Verify(uri.Host, new PeerSession(uri.Host)))
					throw new HttpRequestException("The SSL connection could not be established");
			}
			Route(request);
			return base.SendAsync(request, cancellationToken);
		}

		/// <summary>
		/// Points a request for a listed host at its address; the device routes the requests of plain
		/// HttpClients (the phone's default handler) the same way.
		/// </summary>
		public static void Route(HttpRequestMessage request)
		{
			var uri = request.RequestUri;
			var address = Resolve(uri.Host);
			if (address == null)
				return;
			if (uri.Scheme == Uri.UriSchemeHttps)
				request.Headers.Add("X-Forwarded-Proto", "https");
			request.Headers.Host = uri.Authority;
			request.RequestUri = new Uri("http://" + address + uri.PathAndQuery);
		}

		protected virtual IHostnameVerifier GetSSLHostnameVerifier(HttpsURLConnection connection) => null;

		private sealed class PeerSession : ISSLSession
		{
			public PeerSession(string peerHost) => PeerHost = peerHost;

			public string PeerHost { get; }
		}

		private static string Resolve(string host)
		{
			foreach (var pair in (Environment.GetEnvironmentVariable(HostsVariable) ?? "").Split(';'))
			{
				var parts = pair.Split('=', 2);
				if (parts.Length == 2 && string.Equals(parts[0].Trim(), host, StringComparison.OrdinalIgnoreCase))
					return parts[1].Trim();
			}
			return null;
		}
	}
}
