/*
 * Maps a decimal amount to an alert style. Zero gives green or a check icon, and any other amount
 * gives red or an alert icon; the converter parameter chooses between colour and icon.
 */
using System;
using System.Globalization;
using Symenex.Common.Utils;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    class AlertConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            
            // Unboxing needs a boxed decimal, so another numeric type such as a boxed int makes
            // this cast throw.
            var input = (decimal)value;

            if (input == decimal.Zero)
            {
                if (parameter.ToString() == "color")
                {
                    return Color.Green;
                }
                if (parameter.ToString() == "icon")
                {
                    return FontAwesomeIcons.Check;
                }
            }
            if (input != decimal.Zero)
            {
                if (parameter.ToString() == "color")
                {
                    return Color.Red;
                }
                if (parameter.ToString() == "icon")
                {
                    return FontAwesomeIcons.Alert;
                }
            }
            // Reached when the parameter is neither "color" nor "icon". The comparison is exact
            // and case-sensitive.
            throw new ArgumentOutOfRangeException("AlertConverter","Zle vyuzity konvertor");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
