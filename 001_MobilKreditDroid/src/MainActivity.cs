/*
 * Starts the app on Android. OnCreate records the running activity in Instance, sets the toolbar
 * layout, initializes Forms, registers the platform services with DependencyService and gives
 * ISpecApplication the API key, all before LoadApplication, so they are in place when App is
 * built. OnBackPressed lets the topmost popup take Back before the activity does.
 */
using System.Linq;
using Android.App;
using Android.OS;
using IdentityModel.OidcClient.Browser;
using MobilKredit.Dependencies;
using MobilKredit.Droid.Dependencies;
using MobilKredit.Droid.Services;
using MobilKredit.Services;
using Rg.Plugins.Popup.Services;
using Symenex.Common.Services;
using Symenex.Common.Services.Http;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace MobilKredit.Droid
{
    /// <summary>
    /// Hosts the Xamarin.Forms app. Instance is the running activity, which NativeServices restarts
    /// and whose toolbar DroidContentPageRenderer tints.
    /// </summary>
    [Activity(Label = "MobilKredit 2", Icon = "@drawable/ic_launcher", RoundIcon = "@drawable/ic_circle_launcher", Theme = "@style/MainTheme")]
    public class MainActivity : FormsAppCompatActivity
    {
        // Sent to the servers in the apikey header.
        private const string ApiKey = "<android-api-key>";

        public static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Set first, so Instance already points at this activity while the rest of startup
            // runs.
            Instance = this;
            // Set before base.OnCreate, which builds the toolbar from it.
            ToolbarResource = Resource.Layout.toolbar;
            base.OnCreate(savedInstanceState);

            Forms.Init(this, savedInstanceState);
            DependencyService.Register<ILocalize, Localize>();
            DependencyService.Register<ISpecApplication, SpecApplication>();
            DependencyService.Register<IMessage, Message>();
            DependencyService.Register<IHttpClientHandlerFactory, HttpClientFactory>();
            DependencyService.Register<INativeServices, NativeServices>();
            DependencyService.Register<IBrowser, WebAuthenticatorBrowser>();
            // Needs the SpecApplication registration above; this activity becomes SpecContext,
            // used for screen size and starting activities.
            DependencyService.Get<ISpecApplication>().Initialize(ApiKey, this);

            LoadApplication(new App());
        }

        /// <summary>
        /// Back closes the top popup first, unless the popup handles Back itself.
        /// </summary>
        public override void OnBackPressed()
        {
            // The last entry of PopupStack is the popup on top.
            var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (popup == null)
            {
                base.OnBackPressed();
            }
            else if (!popup.SendBackButtonPressed())
            {
                // The popup left Back unhandled, so it is closed instead.
                PopupNavigation.Instance.PopAsync();
            }
        }
    }
}
