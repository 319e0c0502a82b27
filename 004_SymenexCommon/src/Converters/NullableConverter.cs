/*
 * Converts between a nullable decimal and its text for Xamarin.Forms bindings. The converter
 * parameter selects the type: only the text "decimal" is accepted, and any other parameter throws
 * ArgumentOutOfRangeException in both directions.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Symenex.Common.Converters
{


    public class NullableConverter : IValueConverter
    {
        /// <summary>
        /// Convert decimal? to its text
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            // A null parameter makes ToString throw NullReferenceException before this check runs.
            if (parameter.ToString() == "decimal")
            {
                // A boxed decimal unboxes to a value; null or any other type gives null and leaves
                // the result empty. ToString here uses the current thread culture, not the culture
                // argument.
                decimal? valueInParameter = value as decimal?;
                if (valueInParameter != null)
                {
                    result = valueInParameter.Value.ToString();
                }
                return result;
            }
            throw new ArgumentOutOfRangeException("Neznamy parametr " + parameter.ToString());

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter.ToString() == "decimal")
            {
                string valueString = value as string;
                decimal? result = null;
                // Empty, null or non-numeric text fails TryParse and yields null rather than an
                // error.
                if (decimal.TryParse(valueString, out decimal valueDecimal))
                {
                    result = valueDecimal;
                }
                return result;
            }
            else
            {
                throw new ArgumentOutOfRangeException("Neznamy parametr " + parameter.ToString());
            }
        }
    }
}
