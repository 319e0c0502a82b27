/*
 * Builds the visual template for each entry in the history list: a grid with the action
 * description and the transaction value side by side, and a thin black divider underneath. Tapping
 * anywhere on the grid runs the ItemTappedCommand of the enclosing HistoryPageViewModel and passes
 * the tapped item as the parameter. Font sizes come from FindResource, which looks in the page's
 * resources first and then in the application's.
 */
using MobilKredit.ViewModels;

using Xamarin.Forms;

namespace MobilKredit.Views
{
    public partial class HistoryPage : ContentPage
    {
        internal DataTemplate LoadDataTemplate()
        {
            // The factory runs each time the template is instantiated, so every item gets its own
            // grid, labels and gesture recognizer.
            return new DataTemplate(() => {
                Grid grid = new Grid()
                {
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(5.0)
                };
                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                // Inside the template the binding context is the item, so the command is found by
                // walking up to the nearest ancestor whose binding context is a
                // HistoryPageViewModel.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ItemTappedCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HistoryPageViewModel))));
                // "." binds the item itself, so the command receives the tapped entry.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tapGestureRecognizer);
                // Row 0 takes the remaining height for the labels, and row 1 sizes to the 1-unit
                // divider.
                grid.RowDefinitions.Add(new RowDefinition()
                {
                    Height = GridLength.Star
                });
                grid.RowDefinitions.Add(new RowDefinition()
                {
                    Height = GridLength.Auto
                });
                // Columns are a 5-unit left gutter, a star column for the description and an auto
                // column for the transaction.
                grid.ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = new GridLength(5)
                });
                grid.ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = GridLength.Star
                });
                grid.ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = GridLength.Auto
                });
                Label actionDescriptionLabel = new Label();
                Grid.SetRow(actionDescriptionLabel, 0);
                Grid.SetColumn(actionDescriptionLabel, 1);
                actionDescriptionLabel.SetBinding(Label.TextProperty, "ActionDescription");
                // The resource must hold a double, or the cast throws.
                actionDescriptionLabel.FontSize = (double)FindResource("MediumFont");
                actionDescriptionLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                grid.Children.Add(actionDescriptionLabel);
                Label transactionLabel = new Label();
                Grid.SetRow(transactionLabel, 0);
                Grid.SetColumn(transactionLabel, 2);
                transactionLabel.SetBinding(Label.TextProperty, "HistoryTransaction");
                transactionLabel.FontSize = (double)FindResource("MediumFont");
                transactionLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                // Keeps the transaction text 20 units from the right edge.
                transactionLabel.SetValue(View.MarginProperty, new Thickness(0.0, 0.0, 20.0, 0.0));
                grid.Children.Add(transactionLabel);
                BoxView divider = new BoxView()
                {
                    HeightRequest = 1.0,
                    Margin = new Thickness(0.0),
                    Background = new SolidColorBrush(Color.Black),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(divider, 1);
                Grid.SetColumn(divider, 0);
                // Spanning all three columns runs the divider under the gutter as well.
                Grid.SetColumnSpan(divider, 3);
                grid.Children.Add(divider);
                return grid;
            });
        }

        private object FindResource(string key)
        {
            // Page-level entries override application-level entries with the same key.
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
