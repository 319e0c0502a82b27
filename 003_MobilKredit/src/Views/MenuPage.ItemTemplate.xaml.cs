/*
 * Builds in code the view for one menu item: a two-row grid whose top row shows a meal-alternative
 * label, a description with a horizontal strip of pictograms, and a price, with a one-pixel
 * separator below. Every binding except the tap command resolves against the item's own binding
 * context, and most are OneTime, so item changes after binding reach only the background colour.
 * Converters and the font size are fetched through FindResource, which prefers the page's
 * resources over the application's.
 */
using MobilKredit.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    public partial class MenuPage : ContentPage
    {
        /// <summary>
        /// Returns object, the shape a DataTemplate factory delegate takes, so each call yields a
        /// fresh grid for one item.
        /// </summary>
        private object CreateMenuItemView()
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0
            };
            // Only this binding is left in the default mode, so the background keeps tracking
            // IsOrdered after the item is shown.
            grid.SetBinding(VisualElement.BackgroundColorProperty,
                new Binding("IsOrdered", converter: (IValueConverter)FindResource("IsOrderedConverter")));

            var tapGesture = new TapGestureRecognizer();
            // The command lives on the page's view model, not on the item, so the source walks up
            // the visual tree to the first ancestor whose binding context is a MenuPageViewModel.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("ItemTappedCommand", BindingMode.OneTime,
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(MenuPageViewModel))));
            // The "." path passes the tapped item itself as the command parameter.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            grid.GestureRecognizers.Add(tapGesture);

            // Row 0 holds the item's content and row 1 the separator; the Star middle column takes
            // whatever width the two Auto columns leave.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var mealAltLabel = new Label
            {
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.FillAndExpand,
                MinimumWidthRequest = 25,
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // MealAlt feeds both visibility and text, so one value decides whether the label
            // appears and what it says.
            mealAltLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("MealAlt", BindingMode.OneTime, (IValueConverter)FindResource("SetVisibilityConverter")));
            mealAltLabel.SetBinding(Label.TextProperty, new Binding("MealAlt", BindingMode.OneTime));
            // The same converter over UnorderableMessage colours all three texts, so they change
            // colour together.
            mealAltLabel.SetBinding(Label.TextColorProperty,
                new Binding("UnorderableMessage", BindingMode.OneTime, (IValueConverter)FindResource("SetTextColorConverter")));
            grid.Children.Add(mealAltLabel, 0, 0);

            var descriptionLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var descriptionLabel = new Label
            {
                FontSize = (double)FindResource("MediumFont")
            };
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("ColumnDescription", BindingMode.OneTime));
            descriptionLabel.SetBinding(Label.TextColorProperty,
                new Binding("UnorderableMessage", BindingMode.OneTime, (IValueConverter)FindResource("SetTextColorConverter")));
            descriptionLayout.Children.Add(descriptionLabel);

            var pictogramsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            pictogramsLayout.SetBinding(BindableLayout.ItemsSourceProperty,
                new Binding("PictogramsImageSource", BindingMode.OneTime));
            pictogramsLayout.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("PictogramsImageSource", BindingMode.OneTime, (IValueConverter)FindResource("VisibleIfAny")));
            // Each entry of PictogramsImageSource gets its own view from CreatePictogramView.
            BindableLayout.SetItemTemplate(pictogramsLayout, new DataTemplate(CreatePictogramView));
            descriptionLayout.Children.Add(pictogramsLayout);

            grid.Children.Add(descriptionLayout, 1, 0);

            var priceLabel = new Label
            {
                FontSize = (double)FindResource("MediumFont"),
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                WidthRequest = 75,
                Margin = new Thickness(0, 0, 5, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            priceLabel.SetBinding(Label.TextProperty, new Binding("ColumnPrice", BindingMode.OneTime));
            priceLabel.SetBinding(Label.TextColorProperty,
                new Binding("UnorderableMessage", BindingMode.OneTime, (IValueConverter)FindResource("SetTextColorConverter")));
            grid.Children.Add(priceLabel, 2, 0);

            var separator = new BoxView
            {
                HeightRequest = 1,
                Margin = new Thickness(0),
                Background = new SolidColorBrush(Color.Black),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            // Spanning all three columns makes the line run the full row width.
            Grid.SetColumnSpan(separator, 3);
            grid.Children.Add(separator);

            return grid;
        }

        /// <summary>
        /// A key in the page's dictionary wins over the same key in Application.Current.Resources.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            return Application.Current.Resources[key];
        }
    }
}
