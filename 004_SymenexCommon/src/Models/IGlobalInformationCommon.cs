/*
 * Contract for shared app information: a settable language culture and a read-only version string.
 */
using System.Globalization;

namespace Symenex.Common.Models
{
    public interface IGlobalInformationCommon
    {
        CultureInfo Language { get; set; }
        string VersionApplication { get; }
    }
}
