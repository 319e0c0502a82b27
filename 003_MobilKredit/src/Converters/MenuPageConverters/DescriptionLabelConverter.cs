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
				if (value == null)
					return null;
				//get info about item
				Models.MenuItem tmpItem = value as Models.MenuItem;
				if (tmpItem != null)
				{
					// Without an alternative description nothing is shown, even when a size or
					// message is present.
					if (string.IsNullOrWhiteSpace(tmpItem.MealAltDescription))
						return null;
					strDesc.AppendLine(tmpItem.MealAltDescription);

					if (tmpItem.CanShowMassSize)
						strDesc.AppendLine(tmpItem.MassSize);

					if (!string.IsNullOrWhiteSpace(tmpItem.UnorderableMessage))
						strDesc.AppendLine(tmpItem.UnorderableMessage);

					// Strips the trailing newline left by the last AppendLine.
					strToReturn = strDesc.ToString().TrimEnd(Environment.NewLine.ToCharArray());
				}
				// A value that is not a menu item gives an empty string rather than null.
				return strToReturn;
			}
			catch (Exception e)
			{
				// Errors are reported to App Center and the label gets null instead of the
				// exception breaking the binding.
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
