/*
 * Settable implementation of IShortInstallationInfoDto that holds an installation key and name.
 */
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public class ShortInstallationInfoDto : IShortInstallationInfoDto
    {
        public string Key { get; set; }
        public string Name { get; set; }
    }
}
