/*
 * Contracts for HTTP server settings: one reads the address, parsed URI, certificate requirement
 * and timeout; the other sets the address.
 */
using System;

namespace Symenex.Common.Services.Http
{
    public interface IServerConfigProvider
    {
        Uri ServerUri { get; }
        string ServerAddress { get; }
        bool RequireTrustedSSLCert { get; }
        TimeSpan Timeout { get; }
    }

    public interface IServerConfigConfig
    {
        void Configure(string serverAddress);
    }
}
