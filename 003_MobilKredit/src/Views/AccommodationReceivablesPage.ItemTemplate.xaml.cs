/*
 * Builds the visual row for one receivable in the accommodation receivables list, in code rather
 * than XAML. LoadDataTemplate assembles a two-column grid: the left column stacks the formatted
 * total amount above the due date, and the right 50-unit column shows an alert icon driven by the
 * remaining amount. Tapping a row hands that row's item to the page view model's tap command.
 * Fonts, converters and sizes come from FindResource, which checks the elements in parentValues
 * before the application resources.
 */
using MobilKredit.ViewModels;
using Xamarin.Forms;

namespace MobilKredit.Views {
    public partial class AccommodationReceivablesPage : ContentPage {

        private sealed partial class ReceivableItemTemplate {

            internal object LoadDataTemplate() {
                var grid = new Grid {
                    VerticalOptions = LayoutOptions.Center,
                    Padding = new Thickness(30, 10, 30, 10)
                };

                var tapGestureRecognizer = new TapGestureRecognizer();
                // The row's own binding context is the receivable item, so the command is taken
                // from the nearest ancestor whose BindingContext is the page view model.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(
                    "ItemTappedCommand",
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(AccommodationReceivablesPageViewModel))));
                // The path "." passes the whole bound item as the parameter, not one of its
                // properties.
                tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(tapGestureRecognizer);

                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The star column takes whatever width is left after the fixed 50 units reserved
                // for the icon.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

                var stackLayout = new StackLayout {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.Start
                };
                Grid.SetColumn(stackLayout, 0);

                // FindResource returns object, so this cast only succeeds when the stored resource
                // is a boxed double.
                var amountLabel = new Label {
                    FontSize = (double)FindResource("MediumFont"),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start
                };
                amountLabel.SetBinding(Label.TextProperty, new Binding(
                    "AmountTotal",
                    converter: (IValueConverter)FindResource("PriceConverter")));
                stackLayout.Children.Add(amountLabel);

                var dateDueLabel = new Label {
                    FontSize = (double)FindResource("SmallFont"),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start
                };
                // Day is written without padding and month with two digits, so the fifth of March
                // shows as 5.03 followed by the four-digit year.
                dateDueLabel.SetBinding(Label.TextProperty, new Binding("DateDue", stringFormat: "{0:d.MM.yyyy}"));
                stackLayout.Children.Add(dateDueLabel);

                grid.Children.Add(stackLayout);

                var alertLabel = new Label {
                    FontFamily = (string)FindResource("IconFontFamilySolid"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = 30
                };
                Grid.SetColumn(alertLabel, 1);
                // The same converter feeds both bindings; the parameter "icon" or "color" picks
                // whether it yields the glyph or its colour.
                alertLabel.SetBinding(Label.TextProperty, new Binding(
                    "AmountRemaining",
                    converter: (IValueConverter)FindResource("AlertConverter"),
                    converterParameter: "icon"));
                alertLabel.SetBinding(Label.TextColorProperty, new Binding(
                    "AmountRemaining",
                    converter: (IValueConverter)FindResource("AlertConverter"),
                    converterParameter: "color"));
                grid.Children.Add(alertLabel);

                return grid;
            }

            /// <summary>
            /// Walks parentValues in order and returns the first match found in a VisualElement's
            /// own Resources, so nearer entries override later ones.
            /// </summary>
            private object FindResource(string key) {
                if (parentValues != null) {
                    foreach (var value in parentValues) {
                        if (value is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var resource)) {
                            return resource;
                        }
                    }
                }
                // Used when parentValues is null or no element in it defines the key.
                return Application.Current.Resources[key];
            }
        }
    }
}
