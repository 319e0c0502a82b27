/*
 * Converts an order cancellation mode to the localized action text shown for it. The static helper
 * lets other code get the same text without going through a binding.
 */
using System;
using System.Globalization;
using MobilKredit.Symenex.Models;
using static MobilKredit.Resources.MobilKredit;

namespace MobilKredit.Converters
{
    public class OrderingItemCancellationModeConverter : Xamarin.Forms.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetTextFromMode(value);
        }

        public static string GetTextFromMode(object value)
        {
            // The value must be a boxed OrderCancellationMode. A mode value outside the named
            // members reaches the "Unknown" fallback.
            var arg = (OrderCancellationMode)value;

            switch (arg)
            {
                case OrderCancellationMode.Cancel:
                    return CancelOrder;
                case OrderCancellationMode.None:
                    // None has no action, so an empty string is shown.
                    return string.Empty;
                case OrderCancellationMode.PlaceToExchange:
                    return AddToExchange;
                case OrderCancellationMode.TakeFromExchange:
                    return TakeFromExchange;
            }

            return "Unknown";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var arg = (string) value;

            // ConvertBack reads the codes "1" to "4", not the texts that Convert returns. Any
            // other string, null included, falls back to Cancel, and a non-string value makes the
            // cast throw.
            switch (arg)
            {
                case "1":
                    return OrderCancellationMode.Cancel;
                case "2":
                    return OrderCancellationMode.None;
                case "3":
                    return OrderCancellationMode.PlaceToExchange;
                case "4":
                    return OrderCancellationMode.TakeFromExchange;
                default:
                    return OrderCancellationMode.Cancel;
            }
        }
    }
}
