/*
 * Describes one server installation; one class serves both the short and the full installation
 * interface, with two flags and the rest as text.
 */
namespace MobilKredit.Symenex.Models
{
    public class InstallationInfoDto : IShortInstallationInfoDto, IInstallationInfoDto
    {
        public string Key { get; set; }

        public string Name { get; set; }

        public string ServerUrl { get; set; }

        public bool SupportsOrdering { get; set; }

        public bool RequireTrustedSSLCert { get; set; }

        public string HowToLoginInfo { get; set; }

        public string Version { get; set; }
    }
}
