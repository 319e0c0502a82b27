/*
 * An installation's key and name, without the further settings of IInstallationInfoDto.
 */
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public interface IShortInstallationInfoDto
    {
        string Key { get; set; }
        string Name { get; set; }
    }
}
