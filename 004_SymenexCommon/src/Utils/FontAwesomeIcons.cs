/*
 * Supplies icon glyph strings and matching font family names, choosing by Device.RuntimePlatform
 * on every property read. Each glyph property returns its first code point when the platform is
 * "iOS" and its second on any other platform. The two sets index different fonts, the Font Awesome
 * faces on iOS and the Material Design Icons file on Android. A caller must therefore draw a glyph
 * with the font family for the same platform.
 */
using System;
using Xamarin.Forms;

namespace Symenex.Common.Utils
{
    /// <summary>
    /// Icon glyphs for the platform icon fonts.
    /// </summary>
    public static class FontAwesomeIcons
    {
        /// <summary>
        /// These are expression-bodied, so the platform check runs on every access and nothing is
        /// cached. A new icon follows the same order: the iOS glyph first, the other-platform glyph
        /// second.
        /// </summary>
        public static string Calendar => Device.RuntimePlatform == "iOS"
            ? "\uf073"
            : "\uf0ed";

        public static string Briefcase => Device.RuntimePlatform == "iOS"
            ? "\uf0b1"
            : "\uf0d6";

        public static string Home => Device.RuntimePlatform == "iOS"
            ? "\uf015"
            : "\uF2dc";

        public static string Meal => Device.RuntimePlatform == "iOS"
            ? "\uF2E7"
            : "\uf5f2";

        public static string TriangleExclamation => Device.RuntimePlatform == "iOS"
            ? "\uF071"
            : "\uf028";

        public static string Note => Device.RuntimePlatform == "iOS"
            ? "\uf249"
            : "\uf39a";

        public static string CreditCard => Device.RuntimePlatform == "iOS"
            ? "\uf09d"
            : "\uf19b";

        public static string Image => Device.RuntimePlatform == "iOS"
            ? "\uf03e"
            : "\uf2e9";

        public static string InfoCircle => Device.RuntimePlatform == "iOS"
            ? "\uF05A"
            : "\uF2FD";

        public static string CloseMail => Device.RuntimePlatform == "iOS"
            ? "\uF0E0"
            : "\uF1EE";

        public static string OpenMail => Device.RuntimePlatform == "iOS"
            ? "\uF2B6"
            : "\uF1EF";

        /// <summary>
        /// Hex digits in C# escapes are case-insensitive, so both branches return the same code
        /// point, drawn from each platform's own font.
        /// </summary>
        public static string Bars => Device.RuntimePlatform == "iOS"
            ? "\uF0C9"
            : "\uf0c9";

        public static string Clock => Device.RuntimePlatform == "iOS"
            ? "\uF017"
            : "肋";

        public static string MapMarker => Device.RuntimePlatform == "iOS"
            ? "\uF041"
            : "\uf34e";

        public static string ChartLine => Device.RuntimePlatform == "iOS"
            ? "\uF201"
            : "\uF12A";

        public static string MobileDevice => Device.RuntimePlatform == "iOS"
            ? "\uF3CD"
            : "\uF11C";

        public static string User => Device.RuntimePlatform == "iOS"
            ? "\uF007"
            : "\uf007";

        public static string Bug => Device.RuntimePlatform == "iOS"
            ? "\uF188"
            : "\uf0e4";

        /// <summary>
        /// Both branches are identical, yet the glyph still renders from a different font on each
        /// platform.
        /// </summary>
        public static string BalanceScale => Device.RuntimePlatform == "iOS"
            ? "\uf24e"
            : "\uf24e";

        public static string ChevronLeft => Device.RuntimePlatform == "iOS"
            ? "\uf053"
            : "\uf141";

        public static string ChevronRight => Device.RuntimePlatform == "iOS"
            ? "\uf054"
            : "\uF142";

        public static string Setting => Device.RuntimePlatform == "iOS"
            ? "\uf493"
            : "\uf493";

        public static string UserPlus => Device.RuntimePlatform == "iOS"
            ? "\uf234"
            : "\uf010";

        public static string Barcode => Device.RuntimePlatform == "iOS"
            ? "\uF02A"
            : "\uF071";

        public static string Upload => Device.RuntimePlatform == "iOS"
            ? "\uF093"
            : "\uf552";

        public static string Download => Device.RuntimePlatform == "iOS"
            ? "\uF019"
            : "\uF1DA";

        public static string Cogs => Device.RuntimePlatform == "iOS"
            ? "\uF085"
            : "\uF8D5";

        public static string Cog => Device.RuntimePlatform == "iOS"
            ? "\uF013"
            : "\uf013";

        public static string Eye => Device.RuntimePlatform == "iOS"
            ? "\uF06E"
            : "\uF208";

        public static string EyeSlash => Device.RuntimePlatform == "iOS"
          ? "\uF070"
          : "\uF209";

        public static string Circle => Device.RuntimePlatform == "iOS"
            ? "\uF111"
            : "\uf111";

        /// <summary>
        /// f005
        /// </summary>
        public static string Star => Device.RuntimePlatform == "iOS"
            ? "\uF005"
            : "\uf4ce";

        /// <summary>
        /// On iOS this returns the same code point as Star, so the two can look different there
        /// only if the caller applies different font families, such as FontFamilyRegular and
        /// FontFamilySolid.
        /// </summary>
        public static string StarOutline => Device.RuntimePlatform == "iOS"
            ? "\uF005"
            : "\uF4D2";

        /// <summary>
        /// f543
        /// </summary>
        public static string Receipt => Device.RuntimePlatform == "iOS"
            ? "\uF543"
            : "\uF449";

        /// <summary>
        /// HalfStar, Remove, FlashOn and FlashOff return one code point on both platforms; each is
        /// still drawn from that platform's font.
        /// </summary>
        public static string HalfStar => Device.RuntimePlatform == "iOS"
            ? "\uF5C0"
            : "\uF5C0";

        public static string Remove => Device.RuntimePlatform == "iOS"
            ? "\uF5E8"
            : "\uF5E8";

        public static string Shopping => Device.RuntimePlatform == "iOS"
            ? "\uF07A"
            : "\uF49A";

        public static string History => Device.RuntimePlatform == "iOS"
            ? "\uF1DA"
            : "\uF2DA";

        public static string Refresh => Device.RuntimePlatform == "iOS"
            ? "\uF2F9"
            : "\uF450";

        /// <summary>
        /// Like Clock and Alert, this gives its non-iOS glyph as a literal character.
        /// </summary>
        public static string Search => Device.RuntimePlatform == "iOS"
            ? "\uF002"
            : "ﱙ";

        public static string FlashOn => Device.RuntimePlatform == "iOS"
            ? "\uF244"
            : "\uF244";

        public static string FlashOff => Device.RuntimePlatform == "iOS"
            ? "\uF245"
            : "\uF245";

        /// <summary>
        /// The same literal character is used on both platforms instead of an escape.
        /// </summary>
        public static string List => Device.RuntimePlatform == "iOS"
            ? "嘆"
            : "嘆";

        public static string Database => Device.RuntimePlatform == "iOS"
            ? "\uF1C0"
            : "\uF1B8";

        public static string WindowsClose => Device.RuntimePlatform == "iOS"
          ? "\uF410"
          : "\uF158";

        public static string Cash => Device.RuntimePlatform == "iOS"
          ? "\uF53A"
          : "\uF114";

        public static string Account => Device.RuntimePlatform == "iOS"
          ? "\uF2BD"
          : "\uF148";

        public static string Alert => Device.RuntimePlatform == "iOS"
          ? "\uF12A"
          : "ﳂ";

        public static string Check => Device.RuntimePlatform == "iOS"
          ? "\uF00C"
          : "\uF12C";

        public static string Hamburger => Device.RuntimePlatform == "iOS"
          ? "\uF0C9"
          : "\uF35c";

        /// <summary>
        /// The Android value takes the "file#family" form Xamarin.Forms uses for fonts bundled with
        /// the app; the iOS values are plain family names.
        /// </summary>
        public const string FontFamilySolid_Android = "materialdesignicons-webfont.ttf#Material Design Icons";
        public const string FontFamilySolid_iOS = "FontAwesome5Free-Solid";
        public const string FontFamilyRegular_iOS = "FontAwesome5Free-Regular";


        /// <summary>
        /// Matches the platform string exactly. Any platform other than Android or iOS throws
        /// ArgumentOutOfRangeException here, whereas the glyph properties return their second glyph
        /// for it.
        /// </summary>
        public static string FontFamilySolid
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case "Android":
                        {
                            return FontFamilySolid_Android;
                        }
                    case "iOS":
                        {
                            return FontFamilySolid_iOS;
                        }
                    default:
                        {
                            throw new ArgumentOutOfRangeException("Bed Font Family solid for device.");
                        }
                }
            }
        }
        /// <summary>
        /// Android has only one icon font, so both family properties give the same file there; only
        /// iOS has separate regular and solid faces.
        /// </summary>
        public static string FontFamilyRegular
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case "Android":
                        {
                            return FontFamilySolid_Android;
                        }
                    case "iOS":
                        {
                            return FontFamilyRegular_iOS;
                        }
                    default:
                        {
                            throw new ArgumentOutOfRangeException("Bed Font Family regular for device.");
                        }
                }
            }
        }

    }
}
