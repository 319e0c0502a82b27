/*
 * Hostname verifier that passes every check to HttpsURLConnection's default verifier and returns
 * its result unchanged.
 */
using System;
using Javax.Net.Ssl;

namespace MobilKredit.Droid.Services
{
    internal class BypassHostnameVerifier : Java.Lang.Object, IHostnameVerifier
    {
        public bool Verify(string hostname, ISSLSession session)
            => HttpsURLConnection.DefaultHostnameVerifier.Verify(hostname, session);
    }
}
