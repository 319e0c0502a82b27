/*
 * Describes one server installation the app can connect to: key, display name, server URL,
 * version, login help text, and whether ordering is supported and a trusted SSL certificate is
 * required. The class serves as both the short and the full installation DTO.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Exceptions;
using MobilKredit.Services;
using Prism.Mvvm;
using System;
using Xamarin.Essentials;

namespace MobilKredit.Models
{
    public class InstallationInfo : IShortInstallationInfoDto, IInstallationInfoDto
    {
        public InstallationInfo()
        {

        }

        /// <summary>
        /// Copies each argument into its property with no checks, so null strings pass through
        /// unchanged.
        /// </summary>
        public InstallationInfo(string key, string name, string serverUrl, bool supportsOrdering, bool requireTrustedSSLCert, string howToLoginInfo, string version)
        {
            Key = key;
            Name = name;
            ServerUrl = serverUrl;
            SupportsOrdering = supportsOrdering;
            RequireTrustedSSLCert = requireTrustedSSLCert;
            HowToLoginInfo = howToLoginInfo;
            Version = version;
        }

        public string Key { get; set; }

        public string Name { get; set; }

        public string ServerUrl { get; set; }

        public bool SupportsOrdering { get; set; }

        public bool RequireTrustedSSLCert { get; set; }

        public string HowToLoginInfo { get; set; }

        public string Version { get; set; }
    }
}
