using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    /// <summary>
    /// True when the value is a collection with at least one item; null or an empty collection
    /// gives false.
    /// </summary>
    public class VisibleIfAnyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IEnumerable items && items.GetEnumerator().MoveNext();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
