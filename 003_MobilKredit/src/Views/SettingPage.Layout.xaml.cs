/******************************************************

    File containing the setting page

 ******************************************************/

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MobilKredit.Symenex;
using MobilKredit.Resources;
using MobilKredit.ViewModels;
using Prism.Mvvm;

namespace MobilKredit.Views
{
	public partial class SettingPage : ContentPage
	{
		private SettingPageViewModel vm => (SettingPageViewModel)BindingContext;

		#region Logout

		/// <summary>
		/// The default false only applies to the bindable store; the CLR property reads the view
		/// model, which may hold another value before the first set.
		/// </summary>
		public static readonly BindableProperty IsBusyChangingProviderProperty =
            BindableProperty.Create(nameof(IsBusyChangingProvider), typeof(bool), typeof(SettingPage), false, propertyChanged: OnBusyChangingProviderChanged);

        /// <summary>
        /// Occurs after the property value for an IsBusyChangingProviderProperty is set
        /// </summary>
        /// <param name="bindable">The binding obejct</param>
        /// <param name="oldValue">The old value object</param>
        /// <param name="newValue">The new value object</param>
        private static void OnBusyChangingProviderChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The callback is static and shared by all instances, so the page is taken from the
            // bindable; any other type is ignored.
            SettingPage? @this = bindable as SettingPage;
            if (@this is not null)
            {
                // The bindable property only forwards the new value; the view model stays the
                // source the getter reads, so both must agree after each set.
                @this.vm.IsBusyChangingProvider = (bool)newValue;
            }
        }

        /// <summary>
        /// Gets or sets if the app is busy changing the provider
        /// </summary>
        public bool IsBusyChangingProvider
        {
            // Reading goes to the view model, so this depends on vm being assigned before any
            // binding reads the property.
            get { return this.vm.IsBusyChangingProvider; }
            set { this.vm.IsBusyChangingProvider = value; }
        }

        public static readonly BindableProperty IsBusyLogoutProperty =
		    BindableProperty.Create(nameof(IsBusyLogout), typeof(bool), typeof(SettingPage), false, propertyChanged: OnBusyLogoutChanged);

        /// <summary>
        /// Occurs after the property value for an IsBusyLogoutProperty is set
        /// </summary>
        /// <param name="bindable">The binding obejct</param>
        /// <param name="oldValue">The old value object</param>
        /// <param name="newValue">The new value object</param>
        private static void OnBusyLogoutChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SettingPage? @this = bindable as SettingPage;
            if (@this is not null)
            {
                @this.vm.IsBusyLogout = (bool)newValue;
            }
        }

		/// <summary>
		/// Gets or sets if the app is busy signing out
		/// </summary>
		public bool IsBusyLogout
		{
			get { return this.vm.IsBusyLogout; }
			set { this.vm.IsBusyLogout = value; }
		}

		#endregion

		#region ShowMealPicture

        public static readonly BindableProperty ShowOrderedProperty =
            BindableProperty.Create(nameof(ShowOrdered), typeof(bool), typeof(SettingPage), false, propertyChanged: OnShowOrderedChanged);

        /// <summary>
        /// Occurs after the property value for an ShowOrderedProperty is set
        /// </summary>
        /// <param name="bindable">The binding obejct</param>
        /// <param name="oldValue">The old value object</param>
        /// <param name="newValue">The new value object</param>
        private static void OnShowOrderedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SettingPage? @this = bindable as SettingPage;
            if (@this is not null)
            {
                @this.vm.ShowOrdered = (bool)newValue;
            }
        }

        /// <summary>
        /// Gets or sets if ordered meals should be shown
        /// </summary>
        public bool ShowOrdered
		{
			get { return this.vm.ShowOrdered; }
			set { this.vm.ShowOrdered = value; }
        }

        public static readonly BindableProperty ShowOrderedInMenuProperty =
            BindableProperty.Create(nameof(ShowOrderedInMenu), typeof(bool), typeof(SettingPage), false, propertyChanged: OnShowOrderedInMenuChanged);

        /// <summary>
        /// Occurs after the property value for an ShowOrderedInMenuProperty is set
        /// </summary>
        /// <param name="bindable">The binding obejct</param>
        /// <param name="oldValue">The old value object</param>
        /// <param name="newValue">The new value object</param>
        private static void OnShowOrderedInMenuChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SettingPage? @this = bindable as SettingPage;
            if (@this is not null)
            {
                // Unlike the flags above, this writes straight into the shared system settings
                // rather than a view model property; the null-forgiving operators assume
                // SystemSettings and MenuSettings are already loaded, otherwise a
                // NullReferenceException is thrown.
                @this.vm.GlobalInfo.SystemSettings!.MenuSettings!.ShowOrderedInMenu = (bool)newValue;
            }
        }

        /// <summary>
        /// Gets or sets if the menu may show ordered meals
        /// </summary>
        public bool ShowOrderedInMenu
		{
			// Reads and writes go through the shared settings object instead of the bindable
			// property's own store, so GetValue(ShowOrderedInMenuProperty) can differ from this
			// getter.
			get { return this.vm.GlobalInfo.SystemSettings!.MenuSettings!.ShowOrderedInMenu; }
			set { this.vm.GlobalInfo.SystemSettings!.MenuSettings!.ShowOrderedInMenu = value; }
        }

        public static readonly BindableProperty ShowMealPictureProperty =
            BindableProperty.Create(nameof(ShowMealPicture), typeof(bool), typeof(SettingPage), false, propertyChanged: OnShowMealPictureChanged);

        /// <summary>
        /// Occurs after the property value for an ShowMealPictureProperty is set
        /// </summary>
        /// <param name="bindable">The binding obejct</param>
        /// <param name="oldValue">The old value object</param>
        /// <param name="newValue">The new value object</param>
        private static void OnShowMealPictureChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SettingPage? @this = bindable as SettingPage;
            if (@this is not null)
            {
                @this.vm.GlobalInfo.SystemSettings!.MenuSettings!.ShowMealPicture = (bool)newValue;
            }
        }

        /// <summary>
        /// Gets or sets if the menu should have a picture
        /// </summary>
        public bool ShowMealPicture
		{
			get { return this.vm.GlobalInfo.SystemSettings!.MenuSettings!.ShowMealPicture; }
			set { this.vm.GlobalInfo.SystemSettings!.MenuSettings!.ShowMealPicture = value; }
		}

		#endregion

		#region ShowImage

        public static readonly BindableProperty ShowMessagesAfterStartupProperty =
            BindableProperty.Create(nameof(ShowMessagesAfterStartup), typeof(bool), typeof(SettingPage), false, propertyChanged: OnShowMessagesAfterStartupChanged);

        /// <summary>
        /// Occurs after the property value for an ShowMessagesAfterStartupProperty is set
        /// </summary>
        /// <param name="bindable">The binding obejct</param>
        /// <param name="oldValue">The old value object</param>
        /// <param name="newValue">The new value object</param>
        private static void OnShowMessagesAfterStartupChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SettingPage? @this = bindable as SettingPage;
            if (@this is not null)
            {
                @this.vm.ShowMessagesAfterStartup = (bool)newValue;
            }
        }

        /// <summary>
        /// Gets or sets if messages should be shown after starup.
        /// </summary>
        public bool ShowMessagesAfterStartup
		{
			get { return this.vm.ShowMessagesAfterStartup; }
			set { this.vm.ShowMessagesAfterStartup = value; }
		}

        public static readonly BindableProperty ShowImageProperty =
            BindableProperty.Create(nameof(ShowImage), typeof(bool), typeof(SettingPage), false, propertyChanged: OnShowImageChanged);

        /// <summary>
        /// Occurs after the property value for an ShowImageProperty is set
        /// </summary>
        /// <param name="bindable">The binding obejct</param>
        /// <param name="oldValue">The old value object</param>
        /// <param name="newValue">The new value object</param>
        private static void OnShowImageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SettingPage? @this = bindable as SettingPage;
            if (@this is not null)
            {
                @this.vm.ShowImage = (bool)newValue;
            }
        }

        /// <summary>
        /// Gets or sets if images should be shown.
        /// </summary>
        public bool ShowImage
        {
            get { return this.vm.ShowImage; }
            set { this.vm.ShowImage = value; }
        }

		#endregion

		#region SmsMessages

        public static readonly BindableProperty IsSmsMessagesProperty =
            BindableProperty.Create(nameof(IsSmsMessages), typeof(bool), typeof(SettingPage), false, propertyChanged: OnIsSmsMessagesChanged);

        /// <summary>
        /// Occurs after the property value for an IsSmsMessagesProperty is set
        /// </summary>
        /// <param name="bindable">The binding obejct</param>
        /// <param name="oldValue">The old value object</param>
        /// <param name="newValue">The new value object</param>
        private static void OnIsSmsMessagesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SettingPage? @this = bindable as SettingPage;
            if (@this is not null)
            {
                // Changes the system flag that the messages row binds its visibility to, so
                // setting it to false hides that row.
                @this.vm.GlobalInfo.SystemSettings!.IsSmsMessages = (bool)newValue;
            }
        }

        /// <summary>
        /// Gets or sets if the system supports messages.
        /// </summary>
        public bool IsSmsMessages
		{
			get { return this.vm.GlobalInfo.SystemSettings!.IsSmsMessages; }
			set { this.vm.GlobalInfo.SystemSettings!.IsSmsMessages = value; }
		}

        #endregion

        #region Gdpr

        /// <summary>
        /// No changed callback is registered, so setting this bindable property never reaches the
        /// system settings; only the CLR property below does, and its setter is private.
        /// </summary>
        public static readonly BindableProperty GdprSupportProperty =
            BindableProperty.Create(nameof(GdprSupport), typeof(bool), typeof(SettingPage), false);

        /// <summary>
        /// Gets or sets if GDPR support should be shown
        /// </summary>
        public bool GdprSupport
        {
            get { return this.vm.GlobalInfo.SystemSettings!.GdprSupport; }
            private set { this.vm.GlobalInfo.SystemSettings!.GdprSupport = value; }
        }

        #endregion

        #region Layout

        /// <summary>
        /// Builds the content of the page and binds it to the view model
        /// </summary>
        private void InitializeComponent()
        {
            ViewModelLocator.SetAutowireViewModel(this, true);

            var languageButton = new Button();
            languageButton.SetBinding(Button.CommandProperty, nameof(SettingPageViewModel.ChangeLanguageCommand));
            languageButton.SetBinding(Button.TextProperty, nameof(SettingPageViewModel.Language));

            View mealPictureRow = CreateSwitchRow("Show meal pictures",
                "GlobalInfo.SystemSettings.MenuSettings.ShowMealPicture", nameof(SettingPageViewModel.ShowImage));
            View messagesRow = CreateSwitchRow("Show messages after startup",
                "GlobalInfo.SystemSettings.IsSmsMessages", nameof(SettingPageViewModel.ShowMessagesAfterStartup));
            View orderedRow = CreateSwitchRow("Show ordered meals",
                "GlobalInfo.SystemSettings.MenuSettings.ShowOrderedInMenu", nameof(SettingPageViewModel.ShowOrdered));

            var themeTap = new TapGestureRecognizer();
            themeTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SettingPageViewModel.ChangeThemeCommand));
            var colorStart = new BoxView();
            colorStart.SetBinding(BoxView.ColorProperty, nameof(SettingPageViewModel.ColorStart));
            var colorEnd = new BoxView();
            colorEnd.SetBinding(BoxView.ColorProperty, nameof(SettingPageViewModel.ColorEnd));
            var themeRow = new Grid { HeightRequest = 40, ColumnSpacing = 0 };
            themeRow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            themeRow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            themeRow.Children.Add(colorStart, 0, 0);
            themeRow.Children.Add(colorEnd, 1, 0);
            themeRow.GestureRecognizers.Add(themeTap);

            var loginManageButton = new Button { Text = "Manage login" };
            loginManageButton.SetBinding(Button.CommandProperty, nameof(SettingPageViewModel.LoginManageCommand));

            View providerRow = CreateBusyRow("Change provider",
                nameof(SettingPageViewModel.IsBusyChangingProvider),
                nameof(SettingPageViewModel.ChangeProviderCommand),
                "GlobalInfo.Operator.Name");
            View logoutRow = CreateBusyRow("Log out",
                nameof(SettingPageViewModel.IsBusyLogout),
                nameof(SettingPageViewModel.LogoutCommand),
                "GlobalInfo.User.Name");

            var aboutButton = new Button { Text = "About" };
            aboutButton.SetBinding(Button.CommandProperty, nameof(SettingPageViewModel.AboutCommand));

            var gdprLabel = new Label { Text = "GDPR" };
            gdprLabel.SetBinding(VisualElement.IsVisibleProperty, "GlobalInfo.SystemSettings.GdprSupport");
            var gdprTap = new TapGestureRecognizer();
            gdprTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(SettingPageViewModel.GdprCommand));
            gdprLabel.GestureRecognizers.Add(gdprTap);

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = 10,
                    Children =
                    {
                        languageButton,
                        mealPictureRow,
                        messagesRow,
                        orderedRow,
                        themeRow,
                        loginManageButton,
                        providerRow,
                        logoutRow,
                        aboutButton,
                        gdprLabel
                    }
                }
            };
        }

        /// <summary>
        /// Creates a row with a switch that is only shown when the system allows the setting
        /// </summary>
        /// <param name="text">The caption of the row</param>
        /// <param name="visiblePath">The binding path of the system setting</param>
        /// <param name="toggledPath">The binding path of the user setting</param>
        private static View CreateSwitchRow(string text, string visiblePath, string toggledPath)
        {
            // Centering keeps the caption level with the switch, which is usually taller than one
            // text line.
            var label = new Label { Text = text, VerticalOptions = LayoutOptions.Center };
            label.SetBinding(VisualElement.IsVisibleProperty, visiblePath);

            var toggle = new Switch();
            // Label and switch share the system setting path, so both hide together and the row
            // shows nothing when the system does not allow the setting.
            toggle.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            // TwoWay writes the user's choice back to the view model; the visibility bindings stay
            // one-way because the system setting is not changed from here.
            toggle.SetBinding(Switch.IsToggledProperty, toggledPath, BindingMode.TwoWay);

            var row = new Grid();
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // The Auto column sizes to the switch, and the Star column gives the label everything
            // left over.
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            row.Children.Add(label, 0, 0);
            row.Children.Add(toggle, 1, 0);
            return row;
        }

        /// <summary>
        /// Creates a row with a name, a button and a busy indicator
        /// </summary>
        /// <param name="caption">The caption of the button</param>
        /// <param name="busyPath">The binding path of the busy flag</param>
        /// <param name="commandPath">The binding path of the command</param>
        /// <param name="textPath">The binding path of the shown name</param>
        private static View CreateBusyRow(string caption, string busyPath, string commandPath, string textPath)
        {
            var indicator = new ActivityIndicator();
            indicator.SetBinding(ActivityIndicator.IsRunningProperty, busyPath);
            // Visibility follows the same flag as IsRunning, so the indicator takes no room in the
            // horizontal row when nothing is running.
            indicator.SetBinding(VisualElement.IsVisibleProperty, busyPath);

            var button = new Button { Text = caption };
            // Disabling the button while busy keeps the command from being started a second time
            // during a running provider change or logout; the lowered opacity only makes that
            // state visible.
            button.Triggers.Add(CreateBusyTrigger(busyPath, VisualElement.IsEnabledProperty, false));
            button.Triggers.Add(CreateBusyTrigger(busyPath, VisualElement.OpacityProperty, 0.5));
            button.SetBinding(Button.CommandProperty, commandPath);

            // FillAndExpand lets the name take the remaining width, pushing the indicator and
            // button to the right end of the row.
            var nameLabel = new Label { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            nameLabel.SetBinding(Label.TextProperty, textPath);

            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { nameLabel, indicator, button }
            };
        }

        /// <summary>
        /// Creates a trigger that sets a property of a button while the app is busy
        /// </summary>
        private static DataTrigger CreateBusyTrigger(string busyPath, BindableProperty property, object value)
        {
            // The trigger only fires while the bound busy flag equals true; when the flag turns
            // false or the binding fails, the setters are removed and the button returns to its
            // own values.
            var trigger = new DataTrigger(typeof(Button))
            {
                Binding = new Binding(busyPath),
                Value = true
            };
            // The setter value is boxed as object, so it must match the property's type: false for
            // IsEnabled, a double (0.5) for Opacity; an int such as 1 would fail when applied.
            trigger.Setters.Add(new Setter { Property = property, Value = value });
            return trigger;
        }

        #endregion
    }
}
