/*
 * Formats a price label for binding. A MenuItem yields one or more lines: the prices chosen by its
 * menu's VisiblePrices setting, then optional lines for exchange, remaining count and photo. Any
 * other non-null value is cast to decimal and shown with the system currency symbol from
 * IGlobalInformation. Any exception is reported to App Center and the label becomes null instead
 * of breaking the binding.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Models;
using MobilKredit.Services;
using System;
using System.Globalization;
using System.Text;
using Xamarin.Forms;

namespace MobilKredit.Converters.MenuPageConverters
{
    internal class PriceConverter : IValueConverter
    {
        /// <summary>
        /// Only used for the currency symbol in the plain decimal case.
        /// </summary>
        private readonly IGlobalInformation _globalInformation;

        public PriceConverter(IGlobalInformation globalInformation)
        {
            _globalInformation = globalInformation;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value gives no label, not an empty string.
            if (value == null)
            {
                return null;
            }

            try
            {
                StringBuilder str = new StringBuilder(50);
                if (value is Models.MenuItem menuItem)
                {
                    if (menuItem.MenuSetting == null)
                    {
                        return null;
                    }

                    // A menu outside its time range shows no price text at all, not even the extra
                    // lines below.
                    if (!MenuService.CheckMenuInTimeRange(menuItem))
                    {
                        return null;
                    }

                    // Example with Both: Price 45 and Price2 60 give two lines, "45.00" and
                    // "60.00", each followed by the currency symbol. Equal prices give a single
                    // line. The n2 format uses the current culture, not the converter's culture
                    // parameter.
                    switch (menuItem.MenuSetting.VisiblePrices)
                    {
                        case VisiblePrices.Subsidized:
                            str.AppendLine($"{menuItem.Price:n2} {menuItem.CurrencySymbol}");
                            break;
                        case VisiblePrices.Unsubsidized:
                            str.AppendLine($"{menuItem.Price2:n2} {menuItem.CurrencySymbol}");
                            break;
                        case VisiblePrices.Both:
                            if (menuItem.Price == menuItem.Price2) // pokud je prvni i druha cena stejna, tak vyrabim jen jednu cenu
                            {
                                str.AppendLine($"{menuItem.Price:n2} {menuItem.CurrencySymbol}");
                            }
                            else
                            {
                                str.AppendLine($"{menuItem.Price:n2} {menuItem.CurrencySymbol}");
                                str.AppendLine($"{menuItem.Price2:n2} {menuItem.CurrencySymbol}");
                            }
                            break;
                        case VisiblePrices.None:
                            str = str.Clear(); // neni v ceniku otevirana cena - neukazuji cenu
                            break;
                        default:
                            // Thrown inside the try, so an unknown setting is logged and gives
                            // null.
                            throw new ArgumentOutOfRangeException(nameof(PriceConverter), menuItem.MenuSetting.VisiblePrices, "Nepodporovana hodnota");
                    }

                    // zjistuji jestli je jidlo vydavano z cekaciho seznamu
                    if (menuItem.IsFromExchange.HasValue && menuItem.IsFromExchange.Value)
                    {
                        // These extra lines are still added when VisiblePrices is None, so the
                        // label can hold only notes.
                        str.AppendLine(Resources.MobilKredit.Exchange);
                    }

                    if (menuItem.CanShowRemainingMessCount)
                    {
                        str.AppendLine(menuItem.RemainingMessCountString);
                    }

                    if (menuItem.CanShowMealPicture)
                    {
                        str.AppendLine(Resources.MobilKredit.Photo);
                    }
                }
                else
                {
                    // Any non-MenuItem value must be a boxed decimal; other types throw here and
                    // are caught below, giving null.
                    decimal price = (decimal)value;
                    str.Append($"{price:n2} {_globalInformation.SystemSettings.CurrencySymbol}");
                }

                // AppendLine leaves a trailing newline, which is trimmed so the label ends on its
                // last line of text.
                return str.ToString().TrimEnd(Environment.NewLine.ToCharArray());
            }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
