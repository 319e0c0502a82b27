/*
 * Error codes for configuration faults; this enum has a single member, InstallationNotFound.
 */
namespace MobilKredit.Symenex.Models
{
    public enum ConfigFaultErrorCode
    {
        InstallationNotFound = 0
    }
}
