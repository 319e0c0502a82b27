/*
 * Contract for the platform service that reports and changes the app's current culture.
 */
using System.Globalization;

namespace Symenex.Common.Services
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetCultureInfo(string name);
    }
}
