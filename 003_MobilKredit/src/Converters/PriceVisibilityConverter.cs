/*
 * Decides whether a menu item's first or second price label is visible. It uses the item's menu
 * setting, whether the menu is currently within its time range, and a parameter naming the label.
 * A value that is not a menu item, an item without settings, or an item outside the time range
 * hides both labels.
 */
using System;
using System.Globalization;
using MobilKredit.Symenex.Models;
using MobilKredit.Services;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    public class PriceVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Models.MenuItem menuItem)
            {
                if(menuItem.MenuSetting == null)
                    return false;

                if (!MenuService.CheckMenuInTimeRange(menuItem))
                    return false;

                // The parameter is compared with "price1" and "price2" ignoring case. Any other
                // parameter, or one that is not a string, hides the label.
                if (parameter is string parameterString)
                {
                    // The first price shows for Subsidized and for Both.
                    if (string.Equals(parameterString, "price1", StringComparison.CurrentCultureIgnoreCase))
                    {
                        switch (menuItem.MenuSetting.VisiblePrices)
                        {
                            case VisiblePrices.Subsidized:
                                return true;
                            case VisiblePrices.Unsubsidized:
                                return false;
                            case VisiblePrices.Both:
                                return true;
                            case VisiblePrices.None:
                                return false;
                            default:
                                // A VisiblePrices value outside the four named members throws
                                // instead of hiding the label.
                                throw new ArgumentOutOfRangeException("PriceConverter", menuItem.MenuSetting.VisiblePrices, "Nepodporovana hodnota");
                        }
                    }
                    else if (string.Equals(parameterString, "price2", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The second price shows for Unsubsidized. For Both it shows only when it
                        // differs from the first, so prices 3 and 3 show one label while 3 and 4
                        // show both.
                        switch (menuItem.MenuSetting.VisiblePrices)
                        {
                            case VisiblePrices.Subsidized:
                                return false;
                            case VisiblePrices.Unsubsidized:
                                return true;
                            case VisiblePrices.Both:
                                return menuItem.Price != menuItem.Price2;
                            case VisiblePrices.None:
                                return false;
                            default:
                                throw new ArgumentOutOfRangeException("PriceConverter", menuItem.MenuSetting.VisiblePrices, "Nepodporovana hodnota");
                        }
                    }
                }
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
