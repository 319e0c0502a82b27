/*
 * Builds a multi-line description for a menu item from its alternative meal description, its mass
 * size and its unorderable message. Any failure is reported to App Center and yields null.
 */
using System;
using System.Text;
using Xamarin.Forms;
using Microsoft.AppCenter.Crashes;

namespace MobilKredit.Converters.MenuPageConverters
{
	public class DescriptionLabelConverter :  IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			try
			{
				string strToReturn = string.Empty;
				StringBuilder strDesc = new StringBuilder();
				// Null gives null, a value that is not a menu item gives an empty string, and a
				// blank alternative description hides the whole text.
				if (value == null)
					return null;
				//get info about item
				Models.MenuItem menuItem = value as Models.MenuItem;
				if (menuItem != null)
				{
					if (string.IsNullOrWhiteSpace(menuItem.MealAltDescription))
						return null;
					strDesc.AppendLine(menuItem.MealAltDescription);

					if (menuItem.CanShowMassSize)
						strDesc.AppendLine(menuItem.MassSize);

					if (!string.IsNullOrWhiteSpace(menuItem.UnorderableMessage))
						strDesc.AppendLine(menuItem.UnorderableMessage);

					// Trims every trailing carriage return and line feed, so the lines "Soup" and
					// "Note" become "Soup", a break, then "Note", with no final break.
					strToReturn = strDesc.ToString().TrimEnd(Environment.NewLine.ToCharArray());
				}
				return strToReturn;
			}
			catch (Exception e)
			{
				Crashes.TrackError(e);
				return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
