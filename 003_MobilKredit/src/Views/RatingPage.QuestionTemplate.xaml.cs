/*
 * Builds in code the view for one rating question: a tappable header with the question text,
 * optional date, canteen and meal rows and a rating icon, then an answers area with a send button.
 * The answers area shows only while the item's IsVisibleSelected is true, and RenderAsRating picks
 * between a centered rating strip and a vertical answer list, each with its own nested template.
 * Commands and send state bind to the nearest ancestor binding context of type
 * RatingPageViewModel, while other properties bind to the question item. Resources are looked up
 * in root first and then in the application.
 */
using MobilKredit.Components;
using MobilKredit.Extensions;
using MobilKredit.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views {
    public partial class RatingPage : global::Xamarin.Forms.ContentPage {
        private sealed partial class QuestionTemplate {
            /// <summary>
            /// Each call builds a fresh control tree, so no controls are shared between items;
            /// bindings without an explicit source resolve against the item's binding context.
            /// </summary>
            internal object LoadDataTemplate() {
                var itemLayout = new StackLayout { Padding = new Thickness(10) };

                var itemTapped = new TapGestureRecognizer();
                // The command comes from the page view model, and the "." parameter passes the
                // tapped question item itself, so the view model knows which question was tapped.
                itemTapped.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ItemTappedCommand", source: ViewModelSource()));
                itemTapped.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                itemLayout.GestureRecognizers.Add(itemTapped);

                var questionGrid = new Grid();
                questionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The details column takes all width left after the fixed 50-unit column that
                // holds the rating icon.
                questionGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

                var detailsLayout = new StackLayout();
                Grid.SetColumn(detailsLayout, 0);

                var textLabel = new Label {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    FontSize = (double)FindResource("MediumFont")
                };
                textLabel.SetBinding(Label.TextProperty, "Text");
                detailsLayout.Children.Add(textLabel);

                // The format prints the day without padding, a two-digit month and a four-digit
                // year; each row is hidden through SetVisibilityConverter applied to the first
                // path given.
                detailsLayout.Children.Add(CreateDetailGrid("DateInfo", "Date", "DateInfo.Date", "{0:d.MM.yyyy}"));
                detailsLayout.Children.Add(CreateDetailGrid("CanteenInfo", "Canteen", "CanteenInfo.CanteenDescription", null));
                detailsLayout.Children.Add(CreateDetailGrid("MealInfoDescription", "Meal", "MealInfoDescription", null));
                questionGrid.Children.Add(detailsLayout);

                var ratingIcon = new Image {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetColumn(ratingIcon, 1);
                ratingIcon.SetBinding(Image.SourceProperty, "IconRating");
                questionGrid.Children.Add(ratingIcon);
                itemLayout.Children.Add(questionGrid);

                var answersGrid = new Grid();
                // Row 0 sizes to the answers and row 1 gives the send button a fixed height of 40.
                answersGrid.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleSelected");
                answersGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                answersGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

                var ratingAnswers = new StackPanelListComponent { HorizontalOptions = LayoutOptions.Center };
                ratingAnswers.SetBinding(StackPanelListComponent.ItemsSourceProperty, "Answers");
                Grid.SetRow(ratingAnswers, 0);
                // Both answer views bind the same Answers collection and share row 0; this one
                // passes RenderAsRating through SetVisibilityConverter with no parameter, while
                // the list below passes "negat".
                ratingAnswers.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("RenderAsRating", converter: (IValueConverter)FindResource("SetVisibilityConverter")));
                ratingAnswers.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(0, 10, 0, 10));
                // Passing root into the nested template lets its FindResource calls see the page
                // resources before the application ones.
                ratingAnswers.ItemTemplate = new DataTemplate(new RatingAnswerTemplate { root = root }.LoadDataTemplate);
                answersGrid.Children.Add(ratingAnswers);

                var listAnswers = new StackPanelListComponent { VerticalOptions = LayoutOptions.Start };
                listAnswers.SetBinding(StackPanelListComponent.ItemsSourceProperty, "Answers");
                Grid.SetRow(listAnswers, 0);
                listAnswers.SetValue(ScrollView.OrientationProperty, ScrollOrientation.Vertical);
                listAnswers.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(0, 0, 0, 10));
                listAnswers.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("RenderAsRating", converter: (IValueConverter)FindResource("SetVisibilityConverter"), converterParameter: "negat"));
                listAnswers.ItemTemplate = new DataTemplate(new AnswerListTemplate { root = root }.LoadDataTemplate);
                answersGrid.Children.Add(listAnswers);

                var sendFrame = new Frame {
                    Padding = new Thickness(0),
                    CornerRadius = 15f
                };
                Grid.SetRow(sendFrame, 1);
                sendFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "NavigationBarColor");
                sendFrame.Margin = new Thickness(40, 0, 40, 0);
                // With root as its binding context, the frame no longer inherits the question
                // item, which is why every binding inside it names the view model source
                // explicitly.
                sendFrame.BindingContext = root;

                var sendTapped = new TapGestureRecognizer();
                sendTapped.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SendRatingCommand", source: ViewModelSource()));
                sendFrame.GestureRecognizers.Add(sendTapped);

                var sendLayout = new StackLayout {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };

                var sendIndicator = new ActivityIndicator {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 30d
                };
                // Running, visible and enabled all follow IsSendBusy, so the indicator appears
                // only while a send is in progress.
                sendIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsSendBusy", source: ViewModelSource()));
                sendIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSendBusy", source: ViewModelSource()));
                sendIndicator.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsSendBusy", source: ViewModelSource()));
                sendLayout.Children.Add(sendIndicator);

                var sendLabel = new Label {
                    Text = Translate("SendRating"),
                    FontSize = (double)FindResource("MediumFont")
                };
                // The label's visibility takes IsSendBusy through NegateBooleanConverter, letting
                // the label and the indicator take turns in the same layout.
                sendLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("IsSendBusy", converter: (IValueConverter)FindResource("NegateBooleanConverter"), source: ViewModelSource()));
                // FontSize was set as a local value, which takes precedence over any font size the
                // style sets.
                sendLabel.Style = (Style)FindResource("buttonLabel");
                sendLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                sendLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                sendLayout.Children.Add(sendLabel);

                sendFrame.Content = sendLayout;
                answersGrid.Children.Add(sendFrame);
                itemLayout.Children.Add(answersGrid);

                return itemLayout;
            }

            /// <summary>
            /// Builds one caption/value row: the caption column sizes to its text and the value
            /// takes the rest; a null valueFormat shows the bound value without formatting.
            /// </summary>
            private Grid CreateDetailGrid(string visibilityPath, string caption, string valuePath, string valueFormat) {
                var grid = new Grid();
                grid.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding(visibilityPath, converter: (IValueConverter)FindResource("SetVisibilityConverter")));
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                // The translated caption is put into "{0}:", so a caption text such as Date
                // appears followed by a colon.
                var captionLabel = new Label {
                    Text = Translate(caption, "{0}:"),
                    FontSize = SmallFontSize()
                };
                Grid.SetColumn(captionLabel, 0);
                grid.Children.Add(captionLabel);

                var valueLabel = new Label();
                valueLabel.SetBinding(Label.TextProperty, new Binding(valuePath, stringFormat: valueFormat));
                valueLabel.FontSize = SmallFontSize();
                Grid.SetColumn(valueLabel, 1);
                grid.Children.Add(valueLabel);

                return grid;
            }

            /// <summary>
            /// A new relative source on each call, searching upward for a binding context of type
            /// RatingPageViewModel.
            /// </summary>
            private static RelativeBindingSource ViewModelSource() {
                return new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(RatingPageViewModel));
            }

            private static double SmallFontSize() {
                return Device.GetNamedSize(NamedSize.Small, typeof(Label));
            }

            /// <summary>
            /// The text is resolved once and assigned as a fixed string, not as a binding, so it
            /// keeps whatever value it had when the template was built.
            /// </summary>
            private static string Translate(string text) {
                var extension = new TranslateExtension { Text = text };
                return (string)extension.ProvideValue(null);
            }

            private static string Translate(string text, string stringFormat) {
                var extension = new TranslateExtension { Text = text, StringFormat = stringFormat };
                return (string)extension.ProvideValue(null);
            }

            /// <summary>
            /// A null root skips straight to the application resources, where the dictionary
            /// indexer throws if the key is absent.
            /// </summary>
            private object FindResource(string key) {
                if (root != null && root.Resources.TryGetValue(key, out var value)) {
                    return value;
                }
                return Application.Current.Resources[key];
            }
        }
    }
}
