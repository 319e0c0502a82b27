/*
 * Binding converter that appends the currency symbol from the injected global settings to a
 * displayed value, and only converts one way.
 */
using System;
using System.Globalization;
using MobilKredit.Models;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    public class AddCurrencySymbolConverter : IValueConverter
    {
        private readonly IGlobalInformation _globalInformation;

        public AddCurrencySymbolConverter(IGlobalInformation globalInformation)
        {
            _globalInformation = globalInformation;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value's own ToString is used, so the value must be non-null. For 5 the result is
            // "5" followed directly by the symbol, with no space.
            return $"{value.ToString()}{_globalInformation.SystemSettings.CurrencySymbol}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
