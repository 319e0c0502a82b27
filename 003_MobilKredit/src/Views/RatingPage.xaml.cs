/*
 * Builds the rating page in code: it registers label styles, adds refresh and settings toolbar
 * items, places a refreshable list bound to "Campaign" over a status area, and ends with a user
 * bar showing name and credit balance.
 */
using System;
using Prism.Mvvm;
using Symenex.Common.Utils;
using MobilKredit.Extensions;
using MobilKredit.Views.Custom;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RatingPage : ContentPage
    {
        public RatingPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list and the status layout share row 0 and take opposite
        /// "VisibleIfAny"/"NotVisibleIfAny" converters on "Campaign", so only one shows at a time.
        /// </summary>
        private void InitializeComponent()
        {
            ratingPage = this;

            var starStyle = new Style(typeof(Label));
            starStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(5, 25, 5, 25) });
            starStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            starStyle.Setters.Add(new Setter { Property = Label.FontProperty, Value = new FontTypeConverter().ConvertFromInvariantString("30") });
            starStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });

            var circleStyle = new Style(typeof(Label));
            circleStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            circleStyle.Setters.Add(new Setter { Property = Label.FontProperty, Value = new FontTypeConverter().ConvertFromInvariantString("18") });

            Resources = new ResourceDictionary();
            Resources.Add("StarStyle", starStyle);
            Resources.Add("CircleStyle", circleStyle);

            ViewModelLocator.SetAutowireViewModel(this, true);
            Title = Translate("Rating");

            var pageIcon = new FontImageSource();
            if (Device.RuntimePlatform == Device.iOS)
            {
                pageIcon.Glyph = FontAwesomeIcons.HalfStar;
                pageIcon.FontFamily = (string)GetStaticResource("IconFontFamilySolid");
            }
            IconImageSource = pageIcon;

            var refreshItem = new ToolbarItem { Text = Translate("Refresh") };
            refreshItem.SetBinding(MenuItem.CommandProperty, "RefreshCommand");
            refreshItem.IconImageSource = new FontImageSource
            {
                Glyph = FontAwesomeIcons.Refresh,
                FontFamily = (string)GetStaticResource("IconFontFamilySolid")
            };
            ToolbarItems.Add(refreshItem);

            var settingsItem = new ToolbarItem { Text = Translate("Settings") };
            settingsItem.SetBinding(MenuItem.CommandProperty, "OpenSettingsCommand");
            settingsItem.IconImageSource = new FontImageSource
            {
                Glyph = FontAwesomeIcons.Cog,
                FontFamily = (string)GetStaticResource("IconFontFamilySolid")
            };
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    settingsItem.Order = ToolbarItemOrder.Primary;
                    break;
                case Device.Android:
                case "WinPhone":
                    settingsItem.Order = ToolbarItemOrder.Secondary;
                    break;
            }
            ToolbarItems.Add(settingsItem);

            var rootGrid = new Grid();
            var contentGrid = new Grid();
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var listGrid = new Grid();
            Grid.SetRow(listGrid, 0);

            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing", BindingMode.OneWay);
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");

            listView = new CollectionView();
            listView.SetBinding(ItemsView.ItemsSourceProperty, "Campaign");
            listView.SetBinding(VisualElement.IsVisibleProperty, new Binding("Campaign", converter: (IValueConverter)GetStaticResource("VisibleIfAny")));

            var itemTemplate = new DataTemplate();
            var itemTemplateLoader = new QuestionTemplate();
            itemTemplateLoader.parentValues = new object[] { itemTemplate, listView, refreshView, listGrid, contentGrid, rootGrid, this };
            itemTemplateLoader.root = this;
            ((IDataTemplate)itemTemplate).LoadTemplate = itemTemplateLoader.LoadDataTemplate;
            listView.ItemTemplate = itemTemplate;

            refreshView.Content = listView;
            listGrid.Children.Add(refreshView);
            contentGrid.Children.Add(listGrid);

            var statusLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 10, 0),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(statusLayout, 0);
            statusLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("Campaign", converter: (IValueConverter)GetStaticResource("NotVisibleIfAny")));

            var busyIndicator = new ActivityIndicator();
            busyIndicator.SetBinding(VisualElement.IsEnabledProperty, "IsBusy");
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            statusLayout.Children.Add(busyIndicator);

            var loadingLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            loadingLabel.SetBinding(Label.TextProperty, "LoadingText");
            loadingLabel.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            statusLayout.Children.Add(loadingLabel);

            var dialogView = new InTabDialogView();
            dialogView.SetBinding(InTabDialogView.IsRetryButtonVisibleProperty, "IsRetryButtonVisible");
            dialogView.SetBinding(InTabDialogView.TextProperty, "InformationText");
            dialogView.SetBinding(InTabDialogView.CommandProperty, "RefreshCommand");
            var dialogVisibility = new MultiBinding { Converter = (IMultiValueConverter)GetStaticResource("AllTrueConverter") };
            dialogVisibility.Bindings.Add(new Binding("InformationText", converter: (IValueConverter)GetStaticResource("NotVisibleIfStringIsNullOrWhiteSpaceConverter")));
            dialogVisibility.Bindings.Add(new Binding("IsBusy", converter: (IValueConverter)GetStaticResource("NegateBooleanConverter")));
            dialogView.SetBinding(VisualElement.IsVisibleProperty, dialogVisibility);
            statusLayout.Children.Add(dialogView);

            contentGrid.Children.Add(statusLayout);

            var userBar = new Grid { HeightRequest = 40 };
            userBar.SetDynamicResource(VisualElement.BackgroundColorProperty, "NavigationBarColor");
            Grid.SetRow(userBar, 1);

            var selectUserTap = new TapGestureRecognizer();
            selectUserTap.SetBinding(TapGestureRecognizer.CommandProperty, "SelectUserCommand");
            userBar.GestureRecognizers.Add(selectUserTap);

            var fadeOverlay = new Grid { BackgroundColor = Color.Red };
            fadeOverlay.SetBinding(VisualElement.OpacityProperty, "SmsMessagesService.FadedOpacity");
            userBar.Children.Add(fadeOverlay);

            var userNameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 0, 0, 0),
                FontSize = (double)GetStaticResource("MediumFont")
            };
            userNameLabel.SetBinding(Label.TextProperty, "GlobalInfo.User.Name");
            userNameLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor2");
            userBar.Children.Add(userNameLabel);

            var balanceLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 10, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };

            var balanceLabel = new Label { FontSize = (double)GetStaticResource("MediumFont") };
            balanceLabel.SetBinding(Label.TextProperty, "GlobalInfo.User.CreditBalance", stringFormat: "{0:N2}");
            balanceLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor2");
            balanceLayout.Children.Add(balanceLabel);

            var currencyLabel = new Label { FontSize = (double)GetStaticResource("MediumFont") };
            currencyLabel.SetBinding(Label.TextProperty, "GlobalInfo.SystemSettings.CurrencySymbol");
            currencyLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor2");
            balanceLayout.Children.Add(currencyLabel);

            userBar.Children.Add(balanceLayout);
            contentGrid.Children.Add(userBar);

            rootGrid.Children.Add(contentGrid);
            Content = rootGrid;
        }

        private static string Translate(string key)
        {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        /// <summary>
        /// Page resources are checked first, then application resources.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private sealed partial class QuestionTemplate { internal object[] parentValues; internal RatingPage root; }

        /// <summary>
        /// Each load calls the page's CreateAnswerTemplate again, so every item gets freshly
        /// created content.
        /// </summary>
        private sealed class RatingAnswerTemplate { internal RatingPage root; internal object LoadDataTemplate() => root.CreateAnswerTemplate().CreateContent(); }

        private sealed class AnswerListTemplate { internal RatingPage root; internal object LoadDataTemplate() => new AnswerListRow.RowTemplate { parentValues = new object[] { root } }.LoadDataTemplate(); }

        private sealed partial class AnswerListRow { internal sealed partial class RowTemplate { internal object[] parentValues; } }
    }
}
