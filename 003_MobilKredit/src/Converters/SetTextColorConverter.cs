/*
 * Picks the text colour that marks whether an item can be ordered, choosing between two theme
 * colours looked up by key.
 */
using System;
using System.Globalization;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Theme;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    class SetTextColorConverter :IValueConverter
    {
        private readonly IGlobalInformation _globalInformation;

        public SetTextColorConverter(IGlobalInformation globalInformation)
        {
            _globalInformation = globalInformation;
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // When the system-wide CanNotOrder setting is on, every item gets the CanOrderColor
            // regardless of the value. Otherwise a null value means CanOrderColor and any non-null
            // value means CanNotOrderColor.
            if (_globalInformation.SystemSettings.CanNotOrder)
                return ThemeManager.GetColor("CanOrderColor");
            return value == null ? ThemeManager.GetColor("CanOrderColor") : ThemeManager.GetColor("CanNotOrderColor");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
