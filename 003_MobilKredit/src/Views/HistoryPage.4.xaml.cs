using MobilKredit.ViewModels;

using Xamarin.Forms;

namespace MobilKredit.Views
{
    public partial class HistoryPage : ContentPage
    {
        /// <summary>
        /// Builds the row template for the history list: the whole row is tappable and sends its
        /// own entry to the page view model's ItemTappedCommand.
        /// </summary>
        internal DataTemplate LoadDataTemplate()
        {
            return new DataTemplate(() => {
                Grid grid = new Grid()
                {
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(5.0)
                };
                TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                // The command is looked up on the nearest ancestor whose BindingContext is a
                // HistoryPageViewModel, because the row's own BindingContext is the history entry,
                // not the view model.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ItemTappedCommand", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HistoryPageViewModel))));
                // "." binds the parameter to the row's BindingContext, so the command receives the
                // tapped entry itself.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tapGestureRecognizer);
                grid.RowDefinitions.Add(new RowDefinition()
                {
                    Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")
                });
                grid.RowDefinitions.Add(new RowDefinition()
                {
                    Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto")
                });
                grid.ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("5")
                });
                grid.ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")
                });
                // The third column sizes to the transaction text, and the description column takes
                // whatever width remains.
                grid.ColumnDefinitions.Add(new ColumnDefinition()
                {
                    Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("AUTO")
                });
                Label element1 = new Label();
                Grid.SetRow(element1, 0);
                Grid.SetColumn(element1, 1);
                element1.SetBinding(Label.TextProperty, "ActionDescription");
                element1.FontSize = (double)FindResource("MediumFont");
                element1.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                grid.Children.Add(element1);
                Label element2 = new Label();
                Grid.SetRow(element2, 0);
                Grid.SetColumn(element2, 2);
                element2.SetBinding(Label.TextProperty, "HistoryTransaction");
                element2.FontSize = (double)FindResource("MediumFont");
                element2.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                element2.SetValue(View.MarginProperty, new Thickness(0.0, 0.0, 20.0, 0.0));
                grid.Children.Add(element2);
                // The divider sits in row 1, which is sized to its content, so it stays one unit
                // high beneath the labels.
                BoxView element3 = new BoxView()
                {
                    HeightRequest = 1.0,
                    Margin = new Thickness(0.0),
                    Background = (Brush)new BrushTypeConverter().ConvertFromInvariantString("Black"),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(element3, 1);
                Grid.SetColumn(element3, 0);
                // Spanning all three columns, including the 5-wide first one, makes the divider
                // run the full width of the row.
                Grid.SetColumnSpan(element3, 3);
                grid.Children.Add(element3);
                return grid;
            });
        }

        /// <summary>
        /// A key defined on the page takes precedence; any other key is read from the application
        /// resources.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
