using System.Globalization;
using System.Threading;
using Symenex.Common.Services;

namespace MobilKredit.Droid.Services
{
    /// <summary>
    /// The culture of the Android locale; SetCultureInfo changes both, so translations made later
    /// follow the language the app chose.
    /// </summary>
    public class Localize : ILocalize
    {
        /// <summary>
        /// Android writes "cs_CZ" where .NET writes "cs-CZ"; a region .NET does not know falls back
        /// to the language alone.
        /// </summary>
        public CultureInfo GetCurrentCultureInfo()
        {
            var locale = Java.Util.Locale.Default;
            try
            {
                return new CultureInfo(locale.ToString().Replace("_", "-"));
            }
            catch (CultureNotFoundException)
            {
                return new CultureInfo(locale.Language);
            }
        }

        public void SetCultureInfo(string name)
        {
            var culture = new CultureInfo(name);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            Java.Util.Locale.SetDefault(Java.Util.Locale.ForLanguageTag(culture.Name));
        }
    }
}
