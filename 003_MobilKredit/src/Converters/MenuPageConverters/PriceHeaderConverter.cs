/*
 * Turns a menu's VisiblePrices setting into column header text. Both stacks the two headers on
 * separate lines, and None gives an empty string.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Models;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MobilKredit.Converters.MenuPageConverters
{
    public class PriceHeaderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed VisiblePrices. A null or other type makes the unboxing
            // throw, and unlike PriceConverter nothing catches it.
            VisiblePrices priceSetting = (VisiblePrices)value;
            return priceSetting switch
            {
                VisiblePrices.Subsidized => Resources.MobilKredit.PriceSubsid,
                VisiblePrices.Unsubsidized => Resources.MobilKredit.PriceNotSubsid,
                VisiblePrices.Both => Resources.MobilKredit.PriceSubsid + "\n" + Resources.MobilKredit.PriceNotSubsid,
                VisiblePrices.None => string.Empty,
                _ => throw new ArgumentOutOfRangeException(nameof(priceSetting), priceSetting, "Nepodporovana hodnota"),
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
