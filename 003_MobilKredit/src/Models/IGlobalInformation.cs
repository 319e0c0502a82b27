/*
 * Defines app-wide state shared by services and converters, such as ordering dates, the current
 * user and system settings. PriceConverter reads the currency symbol from SystemSettings.
 */
using Symenex.Common.Models;
using MobilKredit.Symenex.Models;
using System.Collections.ObjectModel;

namespace MobilKredit.Models
{
    public interface IGlobalInformation : IGlobalInformationCommon
    {
        Collection<OrderingDate> Dates { get; set; }

        InstallationInfo Operator { get; set; }

        SystemSettingsItem SystemSettings { get; set; }

        UserInfo User { get; set; }

        bool TimeAvailable { get; set; }

        bool PriceAvailable { get; set; }

        string GetKeyToStoreCanteen();
    }
}
