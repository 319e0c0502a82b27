/*
 * Builds in code the row template for the orders list, where each row is a five-column, four-row
 * grid. The grid shows a meal alternative on the left, an optional in-exchange label, a
 * description, and a canteen/meal-kind line, with a divider underneath. Fonts and the visibility
 * converter come from FindResource, which searches the page's resources before the application's.
 * Tapping a row sends that row's item to ItemTappedCommand on the nearest ancestor view model of
 * type OrdersPageViewModel.
 */
using MobilKredit.Extensions;
using MobilKredit.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    public partial class OrdersPage : ContentPage
    {
		/// <summary>
		/// Returns null if neither dictionary holds the key or no application exists. Callers cast
		/// the result directly, so a missing font key fails at the cast.
		/// </summary>
		private object FindResource (string key)
		{
			if (Resources != null && Resources.TryGetValue (key, out object value))
				return value;
			if (Application.Current != null && Application.Current.Resources.TryGetValue (key, out value))
				return value;
			return null;
		}

		private DataTemplate CreateOrderItemTemplate ()
		{
			// The factory runs for each realized row, so each row gets its own grid, labels and
			// tap recognizer.
			return new DataTemplate (() =>
			{
				// Columns 0 and 2 are fixed 5-unit gutters, column 1 fits the meal alternative,
				// and column 3 takes the remaining width.
				var grid = new Grid
				{
					VerticalOptions = LayoutOptions.Center,
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = new GridLength (5) },
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = new GridLength (5) },
						new ColumnDefinition { Width = GridLength.Star },
						new ColumnDefinition { Width = GridLength.Auto },
					},
					RowDefinitions =
					{
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Auto },
					},
				};

				var tapGesture = new TapGestureRecognizer ();
				// The row's binding context is the order item, so the command is found by walking
				// up to the page's view model.
				tapGesture.SetBinding (TapGestureRecognizer.CommandProperty,
					new Binding ("ItemTappedCommand",
						source: new RelativeBindingSource (RelativeBindingSourceMode.FindAncestorBindingContext, typeof (OrdersPageViewModel))));
				// The "." path passes the whole order item as the command parameter.
				tapGesture.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
				grid.GestureRecognizers.Add (tapGesture);

				var mealAltLabel = new Label
				{
					FontSize = (double)FindResource ("MediumFont"),
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
				};
				Grid.SetRow (mealAltLabel, 0);
				// Spanning rows 0 to 2 centers the alternative beside the three text rows.
				Grid.SetRowSpan (mealAltLabel, 3);
				Grid.SetColumn (mealAltLabel, 1);
				mealAltLabel.SetBinding (Label.TextProperty, new Binding ("MealAlt"));
				mealAltLabel.SetBinding (VisualElement.IsVisibleProperty,
					new Binding ("MealAlt", converter: (IValueConverter)FindResource ("SetVisibilityConverter")));
				grid.Children.Add (mealAltLabel);

				var inExchangeLabel = new Label
				{
					Text = (string)new TranslateExtension { Text = "InExchange" }.ProvideValue (null),
					FontSize = (double)FindResource ("MediumFont"),
					BackgroundColor = Color.Transparent,
				};
				Grid.SetRow (inExchangeLabel, 0);
				Grid.SetColumn (inExchangeLabel, 3);
				// A dynamic resource lets the color follow later changes to "InExchangeColor".
				inExchangeLabel.SetDynamicResource (Label.TextColorProperty, "InExchangeColor");
				inExchangeLabel.SetBinding (VisualElement.IsVisibleProperty,
					new Binding ("IsInExchange", converter: (IValueConverter)FindResource ("SetVisibilityConverter")));
				grid.Children.Add (inExchangeLabel);

				var mealAltDescriptionLabel = new Label
				{
					FontSize = (double)FindResource ("MediumFont"),
					BackgroundColor = Color.Transparent,
				};
				Grid.SetRow (mealAltDescriptionLabel, 1);
				Grid.SetColumn (mealAltDescriptionLabel, 3);
				mealAltDescriptionLabel.SetBinding (Label.TextProperty, new Binding ("MealAltDescription"));
				grid.Children.Add (mealAltDescriptionLabel);

				var detailsLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
				};
				Grid.SetRow (detailsLayout, 2);
				Grid.SetColumn (detailsLayout, 3);

				var canteenLabel = new Label
				{
					FontSize = (double)FindResource ("SmallFont"),
				};
				canteenLabel.SetBinding (Label.TextProperty, new Binding ("CanteenDescription"));
				detailsLayout.Children.Add (canteenLabel);

				var separatorLabel = new Label
				{
					Text = "/",
					FontSize = (double)FindResource ("SmallFont"),
				};
				detailsLayout.Children.Add (separatorLabel);

				var mealKindLabel = new Label
				{
					FontSize = (double)FindResource ("SmallFont"),
				};
				mealKindLabel.SetBinding (Label.TextProperty, new Binding ("MealKindDescription"));
				detailsLayout.Children.Add (mealKindLabel);

				grid.Children.Add (detailsLayout);

				var divider = new BoxView
				{
					HeightRequest = 1,
					Margin = new Thickness (0),
					Background = new SolidColorBrush (Color.Black),
					HorizontalOptions = LayoutOptions.FillAndExpand,
				};
				// Spanning all five columns from column 0 draws the 1-unit line across the full
				// row width.
				Grid.SetRow (divider, 3);
				Grid.SetColumn (divider, 0);
				Grid.SetColumnSpan (divider, 5);
				grid.Children.Add (divider);

				return grid;
			});
		}
	}
}
