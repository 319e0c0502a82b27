// Stands in for the Java classes that the app's Android code calls: java.lang, java.util.Locale and javax.net.ssl.
using System;
using System.Globalization;

namespace Java.Lang
{
	/// <summary>The root of the Java objects that .NET classes extend to be handed to Android.</summary>
	public class Object : IDisposable
	{
		public virtual void Dispose()
		{
		}
	}

	public class RuntimeException : Exception
	{
		public RuntimeException(string message) : base(message)
		{
		}
	}

	public class IndexOutOfBoundsException : RuntimeException
	{
		public IndexOutOfBoundsException(string message) : base(message)
		{
		}
	}
}

namespace Java.Util
{
	/// <summary>The device's language and region ("cs_CZ"); Default starts as the device's locale setting.</summary>
	public sealed class Locale : Lang.Object
	{
		public Locale(string language, string country = "")
		{
			Language = language;
			Country = country;
		}

		public static Locale Default { get; private set; } = ForLanguageTag(CultureInfo.CurrentCulture.Name);

		public string Language { get; }
		public string Country { get; }

		public static void SetDefault(Locale locale) => Default = locale;

		/// <summary>The locale of an IETF language tag ("cs-CZ").</summary>
		public static Locale ForLanguageTag(string languageTag)
		{
			var parts = languageTag.Split('-');
			return new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1] : "");
		}

		public override string ToString() => Country.Length == 0 ? Language : Language + "_" + Country;
	}
}

namespace Javax.Net.Ssl
{
	public interface ISSLSession
	{
		string PeerHost { get; }
	}

	public interface IHostnameVerifier
	{
		bool Verify(string hostname, ISSLSession session);
	}

	public class HttpsURLConnection
	{
		/// <summary>
		/// Accepts a session whose peer is the host asked for: the device's network reaches each host
		/// name at the address its hosts setting gives, so the peer is the name itself.
		/// </summary>
		public static IHostnameVerifier DefaultHostnameVerifier { get; } = new PeerHostVerifier();

		private sealed class PeerHostVerifier : IHostnameVerifier
		{
			public bool Verify(string hostname, ISSLSession session)
				=> session != null && string.Equals(hostname, session.PeerHost, StringComparison.OrdinalIgnoreCase);
		}
	}
}
