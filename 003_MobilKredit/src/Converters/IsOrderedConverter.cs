/*
 * Gives the themed ordered colour for items bound as ordered, but only when both the system menu
 * setting and the current user allow showing ordered items; otherwise it gives transparent.
 */
using System;
using System.Globalization;
using MobilKredit.Models;
using MobilKredit.Theme;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    class IsOrderedConverter : IValueConverter
    {
        private readonly IGlobalInformation _globalInformation;

        public IsOrderedConverter(IGlobalInformation globalInformation)
        {
            _globalInformation = globalInformation;
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // All three checks must pass. A false value, or a value that is not a bool, falls
            // through to Transparent. The settings are read anew on every conversion.
            if (_globalInformation.SystemSettings.MenuSettings.ShowOrderedInMenu)
            {
                if (_globalInformation.User.ShowOrdered)
                {
                    if (value is bool b && b)
                        return ThemeManager.GetColor("OrderedColor");
                }
            }

            return Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
