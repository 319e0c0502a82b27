/*
 * Extension that formats a date as the culture's weekday name with its first letter upper-cased,
 * then a comma and the short date.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Symenex.Common.Services
{
    public static class DateTimeHelper
    {
        public static string GetDateWithNameOfWeek(this DateTime date, CultureInfo culture)
        {
            string nameOfWeek = culture.DateTimeFormat.GetDayName(date.DayOfWeek);
            nameOfWeek = nameOfWeek.First().ToString().ToUpper() + nameOfWeek.Substring(1);
            // The date part uses the current thread culture's short pattern, not the culture
            // argument.
            return nameOfWeek + ", " + date.ToString("d");
        }
    }
}
