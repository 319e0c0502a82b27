using Javax.Net.Ssl;
using Xamarin.Android.Net;

namespace MobilKredit.Droid.Services
{
    /// <summary>
    /// The platform HTTP handler, with host names checked by BypassHostnameVerifier.
    /// </summary>
    public class AndroidHttpClientHandler : AndroidClientHandler
    {
        protected override IHostnameVerifier GetSSLHostnameVerifier(HttpsURLConnection connection)
        {
            return new BypassHostnameVerifier();
        }
    }
}
