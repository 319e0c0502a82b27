using System;
using System.Globalization;
using MobilKredit.Theme;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    /// <summary>
    /// Colours a text as a link when the bound address is an absolute URI, the one that tapping
    /// opens; otherwise the theme's colour for text without a link.
    /// </summary>
    public class UriTextToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ThemeManager.GetColor(Uri.IsWellFormedUriString(value as string, UriKind.Absolute) ? "IsUriColor" : "NotUriColor");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
