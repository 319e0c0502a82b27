/*
 * Builds the receipts page in code and binds its date pickers, refreshable receipt list, status
 * area and user bar to the autowired view model.
 */
using System;
using Symenex.Common.Extensions;
using Symenex.Common.Utils;
using MobilKredit.Extensions;
using MobilKredit.Views.Custom;
using Prism.Behaviors;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    public partial class ReceiptsPage : ContentPage
    {
        private CollectionView listView;

        /// <summary>
        /// Each date picker's limit binds to the other picker's date, so the start date cannot be
        /// set after the end date.
        /// </summary>
        private void InitializeComponent()
        {
            string Translate(string key) => (string)new TranslateExtension { Text = key }.ProvideValue(null);
            object Resource(string key) => Application.Current.Resources[key];

            Resources = new ResourceDictionary();
            ViewModelLocator.SetAutowireViewModel(this, true);
            Title = Translate("Receipts");
            Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 40, 0, 0) : new Thickness(0);

            IconImageSource = new FontImageSource
            {
                Glyph = new OnPlatform<string> { iOS = FontAwesomeIcons.Receipt },
                FontFamily = new OnPlatform<string> { iOS = (string)Resource("IconFontFamilySolid") }
            };

            var refreshItem = new ToolbarItem
            {
                Text = Translate("Refresh"),
                IconImageSource = new FontImageSource
                {
                    Glyph = FontAwesomeIcons.Refresh,
                    FontFamily = (string)Resource("IconFontFamilySolid")
                }
            };
            refreshItem.SetBinding(MenuItem.CommandProperty, new Binding("RefreshCommand"));
            ToolbarItems.Add(refreshItem);

            var settingsItem = new ToolbarItem
            {
                Text = Translate("Settings"),
                IconImageSource = new FontImageSource
                {
                    Glyph = FontAwesomeIcons.Cog,
                    FontFamily = (string)Resource("IconFontFamilySolid")
                },
                Order = new OnPlatform<ToolbarItemOrder>
                {
                    iOS = ToolbarItemOrder.Primary,
                    Android = ToolbarItemOrder.Secondary,
                    WinPhone = ToolbarItemOrder.Secondary
                }
            };
            settingsItem.SetBinding(MenuItem.CommandProperty, new Binding("OpenSettingsCommand"));
            ToolbarItems.Add(settingsItem);

            var rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var contentGrid = new Grid();
            Grid.SetRow(contentGrid, 0);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var rangeGrid = new Grid { RowSpacing = 0 };
            Grid.SetRow(rangeGrid, 0);
            rangeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            rangeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            rangeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            rangeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rangeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var rangeLabel = new Label
            {
                FontSize = (double)Resource("MediumFont"),
                Text = Translate("Range"),
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 10, 0, 0)
            };
            Grid.SetColumn(rangeLabel, 1);
            Grid.SetRow(rangeLabel, 0);
            rangeGrid.Children.Add(rangeLabel);

            var rangeStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = new OnIdiom<StackOrientation>
                {
                    Phone = new OnPlatform<StackOrientation>
                    {
                        iOS = StackOrientation.Horizontal,
                        Android = StackOrientation.Horizontal,
                        WinPhone = StackOrientation.Vertical
                    },
                    Desktop = new OnPlatform<StackOrientation> { Default = StackOrientation.Horizontal },
                    Tablet = new OnPlatform<StackOrientation> { Default = StackOrientation.Horizontal }
                }
            };
            Grid.SetColumn(rangeStack, 0);
            Grid.SetColumnSpan(rangeStack, 3);
            Grid.SetRow(rangeStack, 1);

            var dateFromPicker = new DatePickerAlign
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Format = (string)Resource("DateTimeFormat")
            };
            dateFromPicker.SetBinding(DatePicker.DateProperty, new Binding("DateMin", BindingMode.TwoWay));
            dateFromPicker.SetBinding(DatePicker.MaximumDateProperty, new Binding("DateMax"));
            var dateFromBehavior = new EventToCommandBehavior
            {
                EventName = "DateSelected",
                EventArgsConverter = (IValueConverter)Resource("ItemTappedEventArgsConverter")
            };
            dateFromBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("SelectNewDateTimeMinCommand"));
            dateFromPicker.Behaviors.Add(dateFromBehavior);
            rangeStack.Children.Add(dateFromPicker);

            var rangeSeparatorLabel = new Label
            {
                Text = "-",
                FontSize = (double)Resource("MediumFont"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            rangeStack.Children.Add(rangeSeparatorLabel);

            var dateToPicker = new DatePickerAlign
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Format = (string)Resource("DateTimeFormat")
            };
            dateToPicker.SetBinding(DatePicker.DateProperty, new Binding("DateMax", BindingMode.TwoWay));
            dateToPicker.SetBinding(DatePicker.MinimumDateProperty, new Binding("DateMin"));
            var dateToBehavior = new EventToCommandBehavior
            {
                EventName = "DateSelected",
                EventArgsConverter = (IValueConverter)Resource("ItemTappedEventArgsConverter")
            };
            dateToBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("SelectNewDateTimeMaxCommand"));
            dateToPicker.Behaviors.Add(dateToBehavior);
            rangeStack.Children.Add(dateToPicker);

            rangeGrid.Children.Add(rangeStack);
            contentGrid.Children.Add(rangeGrid);

            var rangeDivider = new BoxView
            {
                HeightRequest = 2d,
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(rangeDivider, 1);
            rangeDivider.SetDynamicResource(VisualElement.BackgroundColorProperty, "NavigationBarColor");
            contentGrid.Children.Add(rangeDivider);

            var refreshView = new RefreshView();
            Grid.SetRow(refreshView, 2);
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, new Binding("IsRefreshing", BindingMode.OneWay));
            refreshView.SetBinding(RefreshView.CommandProperty, new Binding("RefreshCommand"));

            var receiptsView = new CollectionView();
            listView = receiptsView;
            receiptsView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Receipts"));
            receiptsView.SetBinding(VisualElement.IsVisibleProperty, new Binding("Receipts", converter: (IValueConverter)Resource("VisibleIfAny")));

            var headerGrid = new Grid { BackgroundColor = Color.Transparent };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5) });

            var headerDeviceStack = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetRow(headerDeviceStack, 0);
            Grid.SetColumn(headerDeviceStack, 1);

            var deviceLabel = new Label
            {
                Text = Translate("Device"),
                FontSize = (double)Resource("MediumFont"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            headerDeviceStack.Children.Add(deviceLabel);

            var dateTimeOfSalesLabel = new Label
            {
                Text = Translate("DateTimeOfSales"),
                FontSize = (double)Resource("SmallFont"),
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            headerDeviceStack.Children.Add(dateTimeOfSalesLabel);
            headerGrid.Children.Add(headerDeviceStack);

            var numberOfDocumentLabel = new Label
            {
                Text = Translate("NumberOfDocument"),
                FontSize = (double)Resource("MediumFont"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(numberOfDocumentLabel, 0);
            Grid.SetColumn(numberOfDocumentLabel, 3);
            headerGrid.Children.Add(numberOfDocumentLabel);

            var headerDivider = new BoxView
            {
                HeightRequest = 1d,
                Margin = new Thickness(0),
                Background = new SolidColorBrush(Color.Black),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(headerDivider, 1);
            Grid.SetColumn(headerDivider, 0);
            Grid.SetColumnSpan(headerDivider, 5);
            headerGrid.Children.Add(headerDivider);

            receiptsView.Header = headerGrid;

            refreshView.Content = receiptsView;
            contentGrid.Children.Add(refreshView);

            var statusStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(statusStack, 2);
            statusStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("Receipts", converter: (IValueConverter)Resource("NotVisibleIfAny")));

            var busyIndicator = new ActivityIndicator();
            busyIndicator.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsBusy"));
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            statusStack.Children.Add(busyIndicator);

            var loadingLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            loadingLabel.SetBinding(Label.TextProperty, new Binding("LoadingText"));
            loadingLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
            statusStack.Children.Add(loadingLabel);

            var informationDialog = new InTabDialogView();
            informationDialog.SetBinding(InTabDialogView.IsRetryButtonVisibleProperty, new Binding("IsRetryButtonVisible"));
            informationDialog.SetBinding(InTabDialogView.TextProperty, new Binding("InformationText"));
            informationDialog.SetBinding(InTabDialogView.CommandProperty, new Binding("RefreshCommand"));
            var informationVisibility = new MultiBinding
            {
                Converter = (IMultiValueConverter)Resource("AllTrueConverter")
            };
            informationVisibility.Bindings.Add(new Binding("InformationText", converter: (IValueConverter)Resource("NotVisibleIfStringIsNullOrWhiteSpaceConverter")));
            informationVisibility.Bindings.Add(new Binding("IsBusy", converter: (IValueConverter)Resource("NegateBooleanConverter")));
            informationDialog.SetBinding(VisualElement.IsVisibleProperty, informationVisibility);
            statusStack.Children.Add(informationDialog);

            contentGrid.Children.Add(statusStack);
            rootGrid.Children.Add(contentGrid);

            var userBarGrid = new Grid { HeightRequest = 40d };
            userBarGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "NavigationBarColor");
            Grid.SetRow(userBarGrid, 1);
            var selectUserTap = new TapGestureRecognizer();
            selectUserTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SelectUserCommand"));
            userBarGrid.GestureRecognizers.Add(selectUserTap);

            var fadeGrid = new Grid { BackgroundColor = Color.Red };
            fadeGrid.SetBinding(VisualElement.OpacityProperty, new Binding("SmsMessagesService.FadedOpacity"));
            userBarGrid.Children.Add(fadeGrid);

            var userNameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 0, 0),
                FontSize = (double)Resource("MediumFont")
            };
            userNameLabel.SetBinding(Label.TextProperty, new Binding("GlobalInfo.User.Name"));
            userNameLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor2");
            userBarGrid.Children.Add(userNameLabel);

            var balanceStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 10, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };

            var balanceLabel = new Label { FontSize = (double)Resource("MediumFont") };
            balanceLabel.SetBinding(Label.TextProperty, new Binding("GlobalInfo.User.CreditBalance", stringFormat: "{0:N2}"));
            balanceLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor2");
            balanceStack.Children.Add(balanceLabel);

            var currencyLabel = new Label { FontSize = (double)Resource("MediumFont") };
            currencyLabel.SetBinding(Label.TextProperty, new Binding("GlobalInfo.SystemSettings.CurrencySymbol"));
            currencyLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor2");
            balanceStack.Children.Add(currencyLabel);

            userBarGrid.Children.Add(balanceStack);
            rootGrid.Children.Add(userBarGrid);

            Content = rootGrid;
        }
    }
}
