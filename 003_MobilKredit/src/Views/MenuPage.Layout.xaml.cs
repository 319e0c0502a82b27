/*
 * Builds the menu page in code, with every control bound to the autowired view model.
 */
using Symenex.Common.Extensions;
using MobilKredit.ViewModels;
using Prism.Behaviors;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    public partial class MenuPage : ContentPage
    {
        private ContentPage @this;
        /// <summary>
        /// Kept as a field so the date label's tap handler can reach it.
        /// </summary>
        private DatePickerAlign datePicker;

        private void InitializeComponent()
        {
            @this = this;
            ViewModelLocator.SetAutowireViewModel(this, true);

            var dateLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            dateLabel.SetBinding(Label.TextProperty, nameof(MenuPageViewModel.MenuDate), stringFormat: "{0:d}");
            // The picker itself is hidden; tapping the date opens it.
            var dateTap = new TapGestureRecognizer();
            dateTap.Tapped += (sender, e) => datePicker.Focus();
            dateLabel.GestureRecognizers.Add(dateTap);

            var prevButton = new Button { Text = "<" };
            prevButton.SetBinding(Button.CommandProperty, nameof(MenuPageViewModel.PrevMenuCommand));

            datePicker = new DatePickerAlign { IsVisible = false };
            datePicker.SetBinding(DatePicker.DateProperty, nameof(MenuPageViewModel.MenuDate), BindingMode.TwoWay);
            var dateBehavior = new EventToCommandBehavior { EventName = "DateSelected", EventArgsConverter = (IValueConverter)Application.Current.Resources["ItemTappedEventArgsConverter"] };
            dateBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(MenuPageViewModel.SelectNewDateTimeCommand));
            datePicker.Behaviors.Add(dateBehavior);

            var canteenLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            canteenLabel.SetBinding(Label.TextProperty, "MenuService.Canteen.CanteenDescription");
            var changeCanteenTap = new TapGestureRecognizer();
            changeCanteenTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(MenuPageViewModel.ChangeCanteenCommand));
            canteenLabel.GestureRecognizers.Add(changeCanteenTap);

            var nextButton = new Button { Text = ">" };
            nextButton.SetBinding(Button.CommandProperty, nameof(MenuPageViewModel.NextMenuCommand));

            var header = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            header.Children.Add(prevButton, 0, 0);
            header.Children.Add(dateLabel, 1, 0);
            header.Children.Add(datePicker, 1, 0);
            header.Children.Add(nextButton, 2, 0);
            header.Children.Add(canteenLabel, 0, 1);
            Grid.SetColumnSpan(canteenLabel, 3);

            var menuList = new ListView
            {
                IsPullToRefreshEnabled = true,
                HasUnevenRows = true
            };
            menuList.SetBinding(ListView.IsRefreshingProperty, nameof(MenuPageViewModel.IsRefreshing));
            menuList.SetBinding(ListView.RefreshCommandProperty, nameof(MenuPageViewModel.RefreshCommand));
            menuList.SetBinding(ListView.ItemsSourceProperty, nameof(MenuPageViewModel.MenuItems));
            menuList.IsGroupingEnabled = true;
            menuList.GroupHeaderTemplate = new DataTemplate(() => new ViewCell { View = (View)CreateGroupHeaderTemplate().CreateContent() });
            menuList.ItemTemplate = new DataTemplate(() => new ViewCell { View = (View)CreateMenuItemView() });

            var busyIndicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(MenuPageViewModel.IsBusy));
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(MenuPageViewModel.IsBusy));

            var loadingLabel = new Label { HorizontalOptions = LayoutOptions.Center };
            loadingLabel.SetBinding(Label.TextProperty, nameof(MenuPageViewModel.LoadingText));
            loadingLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(MenuPageViewModel.IsBusy));

            var informationLabel = new Label { HorizontalOptions = LayoutOptions.Center };
            informationLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(MenuPageViewModel.InformationText), converter: (IValueConverter)Application.Current.Resources["NotVisibleIfStringIsNullOrWhiteSpaceConverter"]);
            informationLabel.SetBinding(Label.TextProperty, nameof(MenuPageViewModel.InformationText));
            var retryTap = new TapGestureRecognizer();
            retryTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(MenuPageViewModel.RefreshCommand));
            informationLabel.GestureRecognizers.Add(retryTap);

            var statusLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { busyIndicator, loadingLabel, informationLabel }
            };

            var userNameLabel = new Label { VerticalOptions = LayoutOptions.Center };
            userNameLabel.SetBinding(Label.TextProperty, "GlobalInfo.User.Name");

            var balanceSpan = new Span();
            balanceSpan.SetBinding(Span.TextProperty, "GlobalInfo.User.CreditBalance", stringFormat: "{0:N2} ");
            var currencySpan = new Span();
            currencySpan.SetBinding(Span.TextProperty, "GlobalInfo.SystemSettings.CurrencySymbol");
            var balanceLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FormattedText = new FormattedString { Spans = { balanceSpan, currencySpan } }
            };

            // The unread-messages sign is a red layer under the texts, as on the other tabs.
            var fadeOverlay = new Grid { BackgroundColor = Color.Red, Margin = new Thickness(-10) };
            fadeOverlay.SetBinding(VisualElement.OpacityProperty, "SmsMessagesService.FadedOpacity");
            var userBar = new Grid
            {
                Padding = new Thickness(10),
                Children = { fadeOverlay, userNameLabel, balanceLabel }
            };
            var selectUserTap = new TapGestureRecognizer();
            selectUserTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(MenuPageViewModel.SelectUserCommand));
            userBar.GestureRecognizers.Add(selectUserTap);

            var root = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            root.Children.Add(header, 0, 0);
            root.Children.Add(menuList, 0, 1);
            root.Children.Add(statusLayout, 0, 1);
            root.Children.Add(userBar, 0, 2);

            Content = root;

            var filterItem = new ToolbarItem { Text = MobilKredit.Resources.MobilKredit.KindMeal };
            filterItem.SetBinding(ToolbarItem.CommandProperty, nameof(MenuPageViewModel.FilterByMealKindCommand));
            var settingsItem = new ToolbarItem { Text = MobilKredit.Resources.MobilKredit.Settings, Order = ToolbarItemOrder.Secondary };
            settingsItem.SetBinding(ToolbarItem.CommandProperty, nameof(MenuPageViewModel.OpenSettingsCommand));
            ToolbarItems.Add(filterItem);
            ToolbarItems.Add(settingsItem);
        }
    }
}
