/*
 * Minimal installation entry with only a key and a display name.
 */
using MobilKredit.Symenex.Models;

namespace MobilKredit.Models
{
    public class ShortInstallationInfo : IShortInstallationInfoDto
    {
        public string Key { get; set; }

        public string Name { get; set; }
    }
}
