/*
 * Builds the login page's visual tree in code and assigns it to Content, replacing any earlier
 * content. Controls bind to the page's BindingContext by property-path strings, so they only show
 * data once a view model with those members is set. Two login modes share the page: username and
 * password fields with their own Login button, and a separate Login button shown by IsOidcLogin.
 * IsBusy runs the spinner and disables both Login buttons.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    public partial class LoginPage : ContentPage
    {
        private void InitializeComponentInCode()
        {
            var hamburgerButton = new Button { Text = "≡", HorizontalOptions = LayoutOptions.Start };
            hamburgerButton.SetBinding(Button.CommandProperty, "HamburgerCommand");

            var operatorLabel = new Label { FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };
            // The nested path re-reads Name when SelectedOperator is replaced. Label has no
            // Command of its own, so the tap recognizer runs ChangeProviderCommand instead.
            operatorLabel.SetBinding(Label.TextProperty, "SelectedOperator.Name");
            var changeProviderTap = new TapGestureRecognizer();
            changeProviderTap.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeProviderCommand");
            operatorLabel.GestureRecognizers.Add(changeProviderTap);

            var savedUsersButton = new Button { Text = "..." };
            savedUsersButton.SetBinding(Button.CommandProperty, "SelectSavedUserCommand");
            // Hides the button only while SavedUsers.Count equals 0. For example, a count of 3
            // fails the trigger, so IsVisible returns to its default of true.
            savedUsersButton.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding("SavedUsers.Count"),
                Value = 0,
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
            });

            var usernameEntry = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand };
            usernameEntry.SetBinding(Entry.TextProperty, "Username", BindingMode.TwoWay);

            var passwordEntry = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand };
            passwordEntry.SetBinding(Entry.TextProperty, "Password", BindingMode.TwoWay);
            // Masking follows the IsPasswordVisible property. The image button beside the field
            // runs ShowPasswordCommand and takes its icon from IsPasswordImage.
            passwordEntry.SetBinding(Entry.IsPasswordProperty, "IsPasswordVisible");

            var showPasswordButton = new ImageButton { BackgroundColor = Color.Transparent, WidthRequest = 32, HeightRequest = 32 };
            showPasswordButton.SetBinding(ImageButton.SourceProperty, "IsPasswordImage");
            showPasswordButton.SetBinding(ImageButton.CommandProperty, "ShowPasswordCommand");

            var saveLoginSwitch = new Switch();
            saveLoginSwitch.SetBinding(Switch.IsToggledProperty, "SaveLogin", BindingMode.TwoWay);

            var loginButton = new Button { Text = "Login" };
            // Both this button and kreditLoginLayout depend on IsKreditLogin, so the fields and
            // their Login button appear and disappear together.
            loginButton.SetBinding(VisualElement.IsVisibleProperty, "IsKreditLogin");
            loginButton.SetBinding(Button.CommandProperty, "LoginCommand");
            // While IsBusy is true the button is disabled, so a second tap cannot start another
            // login during the first. When IsBusy turns false, the setter is undone.
            loginButton.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding("IsBusy"),
                Value = true,
                Setters = { new Setter { Property = VisualElement.IsEnabledProperty, Value = false } }
            });

            var kreditLoginLayout = new StackLayout
            {
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { usernameEntry, savedUsersButton }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { passwordEntry, showPasswordButton }
                    },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { saveLoginSwitch, new Label { Text = "Remember login", VerticalOptions = LayoutOptions.Center } }
                    }
                }
            };
            // One binding on the outer stack hides all three rows at once: username, password and
            // the remember switch.
            kreditLoginLayout.SetBinding(VisualElement.IsVisibleProperty, "IsKreditLogin");

            var openIdButton = new Button { Text = "Login" };
            // Visibility depends on IsOidcLogin alone, separate from IsKreditLogin. If both are
            // true, both Login buttons appear.
            openIdButton.SetBinding(VisualElement.IsVisibleProperty, "IsOidcLogin");
            openIdButton.SetBinding(Button.CommandProperty, "LoginOpenIdCommand");
            openIdButton.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding("IsBusy"),
                Value = true,
                Setters = { new Setter { Property = VisualElement.IsEnabledProperty, Value = false } }
            });

            // IsBusy drives both IsRunning and IsVisible, so the spinner takes no space in the
            // layout while idle.
            var busyIndicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            // The ScrollView lets the content scroll when it is taller than the screen. The order
            // of the children sets the top-to-bottom order on the page.
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = new Thickness(20),
                    Spacing = 12,
                    Children =
                    {
                        hamburgerButton,
                        operatorLabel,
                        kreditLoginLayout,
                        loginButton,
                        openIdButton,
                        busyIndicator
                    }
                }
            };
        }
    }
}
