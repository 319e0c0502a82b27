using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    /// <summary>
    /// Gives the opposite of a bool, both ways; a value that is not a bool counts as false.
    /// </summary>
    public class NegateBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
