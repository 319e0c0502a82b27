/*
 * Multi-binding converter that yields true only when every bound value is a boolean true.
 * ConvertBack pushes true into every source when the target becomes true.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    public class AllTrueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool parsedItem;
            // A null array, or a target that cannot hold a bool, gives false. An empty array skips
            // the loop and gives true.
            if (values == null || !targetType.IsAssignableFrom(typeof(bool)))
            {
                return false;
            }

            foreach (var item in values)
            {
                // A non-bool item, null included, counts as false and ends the check.
                if (!(item is bool))
                {
                    return false;
                }

                parsedItem = (bool) item;
                if (!parsedItem)
                {
                    return false;
                }
            }

            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            bool item;
            // ConvertBack returns null, not an array, when the value is false or not a bool, or
            // when any target type cannot take a bool. A true value gives one true per target
            // type.
            if (!(value is bool) || targetTypes.Any(t => !t.IsAssignableFrom(typeof(bool))))
            {
                return null;
            }
            else
            {
                item = (bool) value;
            }

            if (item)
            {
                return targetTypes.Select(t => (object) true).ToArray();
            }

            return null;
        }
    }
}
