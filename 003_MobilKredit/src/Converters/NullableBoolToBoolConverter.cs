/*
 * Turns a possibly null boolean into a plain bool for bindings, treating null and any non-bool
 * value as false; it only converts one way.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    /// <summary>
    /// Konvertuje nullable bool na bool
    /// </summary>
    public class NullableBoolToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A boxed bool? that holds a value arrives here as a boxed bool and passes through
            // unchanged.
            if(value is bool b)
            {
                return b;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
