/*
 * Plain settable model pairing a ThemeManager.Themes identifier with a selected colour and five
 * further Xamarin.Forms colours; it holds no logic.
 */
using MobilKredit.Theme;
using Xamarin.Forms;

namespace MobilKredit.Models
{
    public class AppTheme
    {
        public ThemeManager.Themes ThemeId { get; set; }
        public Color SelectedColor { get; set; }
        public Color Color1 { get; set; }
        public Color Color2 { get; set; }
        public Color Color3 { get; set; }
        public Color Color4 { get; set; }
        public Color Color5 { get; set; }
    }
}
