/*
 * Turns many kinds of bound values into a visibility flag. Without a parameter, the result is true
 * when the value counts as present or set, and any non-null parameter inverts it. GetVisibility is
 * static so the same rules can be used outside bindings.
 */
using System;
using System.Globalization;
using Symenex.Common.Models;
using MobilKredit.Symenex.Models;
using Ordering.Domain.Models;
using Xamarin.Forms;
using static System.DateTime;

namespace MobilKredit.Converters
{
    public class SetVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetVisibility(value, parameter);
        }

        public static bool GetVisibility(object value, object parameter = null)
        {
            // Cases are tried in order. Null, int zero, the minimum or maximum date, an empty
            // string and a Disabled campaign count as empty, while a cash withdrawal history item
            // counts as set. Types not listed are always visible.
            switch (value)
            {
                case null:
                    return parameter != null;
                case int i:
                    return i == 0 ? parameter != null : parameter == null;
                // The "today" parameter replaces inversion, so the control hides only when the
                // date is today. An ordinary date with any other non-null parameter is hidden.
                case DateTime dt when parameter != null && parameter.ToString() == "today":
                    return !(dt.Date.ToUniversalTime() == DateTime.Today.Date.ToUniversalTime());
                // A date on the same day as DateTime.MinValue or MaxValue is treated as unset, so
                // with no parameter it is hidden.
                case DateTime dt when dt.Date.ToUniversalTime() == MinValue.Date.ToUniversalTime() || dt.Date.ToUniversalTime() == MaxValue.Date.ToUniversalTime():
                    return parameter != null;
                case DateTime dt:
                    return parameter == null;
                case bool b:
                    // With no parameter, true shows and false hides; with any parameter, true
                    // hides.
                    return parameter == null ? b : !b;
                case string s when s == string.Empty:
                    return parameter != null;
                case string s:
                    return parameter == null;
                case CampaignMode mode:
                    return mode == CampaignMode.Disabled ? parameter != null : parameter == null;
                case AccountHistoryItemType type:
                    return type == AccountHistoryItemType.CashWithdrawal ? parameter == null : parameter != null;
                // Only None depends on the parameter; every other mode is always visible.
                case OrderCancellationMode orderCancellationMode:
                {
                    switch (orderCancellationMode)
                    {
                        case OrderCancellationMode.Cancel:
                            return true;
                        case OrderCancellationMode.None:
                            return parameter != null;
                        case OrderCancellationMode.PlaceToExchange:
                            return true;
                        case OrderCancellationMode.TakeFromExchange:
                            return true;
                        default:
                            return true;
                    }
                }
            }

            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
