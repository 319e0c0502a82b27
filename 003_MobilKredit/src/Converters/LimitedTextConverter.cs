/*
 * Shortens a string for display to a maximum length plus an ellipsis.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    class LimitedTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is string s)
            {
                var maxLength = 20;
                // Only a boxed int parameter overrides the default of 20; a parameter of any other
                // type keeps 20.
                if (parameter is int pLength)
                {
                    maxLength = pLength;
                }
                // Text is cut only when it is more than three characters too long. With 20, length
                // 24 becomes 20 characters plus "...", while length 23 is returned whole.
                if (s.Length - 3 > maxLength)
                {
                    return s.Remove(maxLength) + "...";
                }

                return s;
            }
            else
            {
                // Any non-string value, null included, throws.
                throw new ArgumentException("Zla hodnota v konvertore.");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
