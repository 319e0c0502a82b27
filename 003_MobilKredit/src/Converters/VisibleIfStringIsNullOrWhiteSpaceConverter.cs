using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    /// <summary>
    /// True when the value is null, empty or only white space.
    /// </summary>
    public class VisibleIfStringIsNullOrWhiteSpaceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrWhiteSpace(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
