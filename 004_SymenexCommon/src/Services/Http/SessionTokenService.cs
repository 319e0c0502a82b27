/*
 * Builds an HTTP Basic-style credential by Base64-encoding the UTF-8 bytes of "user:password", and
 * keeps the latest result in Session, which code in this assembly may also set.
 */
using System;
using System.Net.Http;
using System.Text;

namespace Symenex.Common.Services.Http
{
    public class SessionTokenService
    {
        private string _session;

        public string Session
        {
            get => _session;
            internal set => _session = value;
        }

        public string CreateSessionToken(string userName, string password)
        {
            // For example, "user" and "pw" give "user:pw", encoded as "dXNlcjpwdw==". A null
            // argument formats as empty text, and a colon in the user name is not escaped.
            var authData = string.Format("{0}:{1}", userName, password);
            return CreateSession(authData);
        }

        private string CreateSession(string authData)
        {
            var session = Convert.ToBase64String(Encoding.UTF8.GetBytes(authData));
            this.Session = session;
            return session;
        }
    }
}
