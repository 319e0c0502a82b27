using System;
using System.Globalization;
using Symenex.Common.Utils;
using Xamarin.Forms;

namespace MobilKredit.Converters
{
    /// <summary>
    /// Gives the open envelope glyph for a message with a read date, the closed one otherwise.
    /// </summary>
    public class IsOpenSmsMessageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is DateTime ? FontAwesomeIcons.OpenMail : FontAwesomeIcons.CloseMail;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
