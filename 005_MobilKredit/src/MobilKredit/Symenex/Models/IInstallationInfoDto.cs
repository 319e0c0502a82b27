/*
 * Settings of one installation: server URL, version, login help text, ordering support and whether
 * a trusted SSL certificate is required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public interface IInstallationInfoDto
    {
        string HowToLoginInfo { get; set; }
        bool RequireTrustedSSLCert { get; set; }
        string ServerUrl { get; set; }
        bool SupportsOrdering { get; set; }
        string Version { get; set; }
    }
}
