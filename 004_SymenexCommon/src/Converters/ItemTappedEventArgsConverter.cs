/*
 * Maps several Xamarin.Forms event-argument types to one value taken from each, for one-way
 * bindings; ConvertBack always throws NotImplementedException.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Symenex.Common.Converters
{
    public class ItemTappedEventArgsConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The first matching case wins. Both web navigation argument types come back
            // unchanged, and null or any other type reaches the default case and throws
            // ArgumentException.
            switch (value)
            {
                case ItemTappedEventArgs item: return item.Item;
                case WebNavigatingEventArgs nav: return nav;
                case WebNavigatedEventArgs navd: return navd;
                case DateChangedEventArgs date: return date.NewDate;
                case PropertyChangingEventArgs name: return name.PropertyName;
                case CheckedChangedEventArgs check: return check.Value;
                default: throw new ArgumentException("Expected value to be of type event", nameof(value));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
