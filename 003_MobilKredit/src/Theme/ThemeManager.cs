/*
 * Selects, stores and looks up the app's colour theme. ChangeTheme replaces the application's
 * merged resource dictionaries with one theme dictionary and stores the choice in SecureStorage
 * under "SelectedTheme" as JSON. CurrentTheme reads that entry back, and both GetColor and
 * LoadTheme go through it, so a colour lookup follows the stored choice rather than the dictionary
 * that is currently merged. Any enum value without its own case, Light included, maps to
 * SymenexTheme.
 */
using MobilKredit.Theme.Resources;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobilKredit.Theme
{
    public class ThemeManager
    {
        public enum Themes
        {
            Light,
            Dark,
            Symenex,
            SymenexDark,
            FenritecTheme
        }

        /// <summary>
        /// Each call builds a new theme dictionary and indexes it by key, so repeated lookups pay
        /// the construction cost every time; a value that is not a Color fails the cast.
        /// </summary>
        public static Xamarin.Forms.Color GetColor(string resourceKey)
        {
            switch (CurrentTheme())
            {
                case Themes.Dark: return (Xamarin.Forms.Color) new DarkTheme()[resourceKey];
                case Themes.Symenex: return (Xamarin.Forms.Color) new SymenexTheme()[resourceKey];
                case Themes.SymenexDark: return (Xamarin.Forms.Color) new SymenexDarkTheme()[resourceKey];
                case Themes.FenritecTheme: return (Xamarin.Forms.Color) new FenritecTheme()[resourceKey];

                default:
                    return (Xamarin.Forms.Color) new SymenexTheme()[resourceKey];
            }
        }
        public static string GetColorHex(string resourceKey)
        {
            return GetHexString(GetColor(resourceKey));
        }

        /// <summary>
        /// Channels are scaled from 0–1 to 0–255 and truncated, and alpha is dropped: R 1.0, G 0.5
        /// and B 0 give 255, 127 (from 127.5) and 0, so the result is "#FF7F00".
        /// </summary>
        private static string GetHexString(Xamarin.Forms.Color color)
        {
            var redPart = (int) (color.R * 255);
            var greenPart = (int)(color.G * 255);
            var bluePart = (int)(color.B * 255);

            return $"#{redPart:X2}{greenPart:X2}{bluePart:X2}";
        }

        public static void ChangeTheme(Themes theme)
        {
            var currentApp = Application.Current;
            var resources = currentApp.Resources.MergedDictionaries;

            // When MergedDictionaries is null, nothing is cleared, stored or added, so the stored
            // choice stays as it was.
            if (resources != null)
            {
                // clear all of the resources
                resources.Clear();

                // By default Newtonsoft writes the enum as its number (Dark as 1), and
                // CurrentTheme reads it back with the same serializer.
                SecureStorage.SetAsync("SelectedTheme", JsonConvert.SerializeObject(theme));

                switch (theme)
                {
                    case Themes.Dark:
                        resources.Add(new DarkTheme());
                        break;
                    case Themes.Symenex:
                        resources.Add(new SymenexTheme());
                        break;
                    case Themes.SymenexDark:
                        resources.Add(new SymenexDarkTheme());
                        break;
                    case Themes.FenritecTheme:
                        resources.Add(new FenritecTheme());
                        break;
                    default:
                        resources.Add(new SymenexTheme());
                        break;

                }
            }
        }

        /// <summary>
        /// Re-applies whatever CurrentTheme returns; with nothing stored, this applies Symenex and
        /// stores it.
        /// </summary>
        public static void LoadTheme()
        {
            ChangeTheme(CurrentTheme());
        }

        public static Themes CurrentTheme()
        {
            // Result blocks the calling thread until the SecureStorage read finishes.
            var themesString = SecureStorage.GetAsync("SelectedTheme").Result;
            // With no stored value or unreadable JSON the default is Symenex, not Light.
            if (themesString == null)
                return Themes.Symenex;
            try
            {
                return JsonConvert.DeserializeObject<Themes>(themesString);
            }
            catch
            {
                return Themes.Symenex;
            }
        }
    }
}
