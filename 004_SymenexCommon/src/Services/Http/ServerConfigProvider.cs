/*
 * Holds the server address set through Configure and exposes fixed settings: no trusted SSL
 * certificate is required, and the timeout is 15 seconds.
 */
using System;

namespace Symenex.Common.Services.Http
{
    public class ServerConfigProvider : IServerConfigProvider, IServerConfigConfig
    {
        private string _serverAddress;

        public ServerConfigProvider()
        {
        }

        public Uri ServerUri
        {
            get
            {
                // Builds a new Uri on every read. Before Configure the address is null and this
                // throws ArgumentNullException; after Configure(null) it is empty and throws
                // UriFormatException.
                return new Uri(this.ServerAddress);
            }
        }

        public string ServerAddress
        {
            get { return _serverAddress; }
        }

        public bool RequireTrustedSSLCert
        {
            get { return false; }
        }

        public TimeSpan Timeout
        {
            get => TimeSpan.FromSeconds(15);
        }

        public void Configure(string serverAddress)
        {
            _serverAddress = serverAddress ?? "";
        }
    }
}
