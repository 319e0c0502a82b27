/*
 * Builds the header template for the grouped history list: a centered label showing each group's
 * Key, sized from static resources and colored through dynamic resources.
 */
using Xamarin.Forms;

using MobilKredit.ViewModels;

namespace MobilKredit.Views
{
	public partial class HistoryPage : ContentPage
	{
		private DataTemplate CreateGroupHeaderTemplate()
		{
			return new DataTemplate(() =>
			{
				var label = new Label
				{
					HeightRequest = (double) FindStaticResource("GroupHeaderHeight"),
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
					FontSize = (double) FindStaticResource("MediumFont"),
				};
				label.SetBinding(Label.TextProperty, nameof(GroupHistoryItemByString.Key));
				// Dynamic resources keep header colors in sync when these keys are replaced at
				// runtime.
				label.SetDynamicResource(Label.TextColorProperty, "GroupHeaderTextColor");
				label.SetDynamicResource(VisualElement.BackgroundColorProperty, "GroupHeaderColor");
				return label;
			});
		}

		private object FindStaticResource(string key)
		{
			// Page resources are checked first, so a page-level entry overrides the
			// application-wide one.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
