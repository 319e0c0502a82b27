using Symenex.Common.Services;
using Symenex.Common.Services.Http;
using Symenex.HttpClientMobile;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Services;
using MobilKredit.Theme;
using MobilKredit.Views;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Prism;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Unity;
using Unity;
using Unity.Microsoft.Logging;
using Xamarin.Forms;

namespace MobilKredit
{
    public partial class App : PrismApplication
    {
        public static double ScreenWidth = 1000;


        // Maximální velikost ColumnDefinition - Icon, musí být vždy dostatečně velké
        public static double MAX_SIZE_ICON = 1024;

        private const string ServerConfigurationAdress = "ordering-server.example/ordering.svc";

        private bool alreadyStartup = false;

        /// <summary>
        /// These are the language codes the app offers.
        /// </summary>
        public static List<string> Language = new List<string> { "sk","en","cs","ru","de", "pl" };

        public App()
        {

            InitializeComponent();

            AppCenter.Start("android=<android-app-secret>;" +
                    "ios=<ios-app-secret>",
                    typeof(Analytics), typeof(Crashes));


            Analytics.SetEnabledAsync(true);
            Crashes.SetEnabledAsync(true);

            IGlobalInformation globalInfo = Container.Resolve<IGlobalInformation>();
            SecureStorage settingsService = Container.Resolve<SecureStorage>();

            // Runs before SetHttpInfo, which reads globalInfo.Language to set the request
            // language.
            SetLanguage(globalInfo, settingsService);
            SetHttpInfo(globalInfo);
            // Blocks until the saved operator is read, because OpenPage chooses the start page
            // from it.
            globalInfo.Operator = settingsService.GetOperator().Result;

            Xamarin.Forms.PlatformConfiguration.AndroidSpecific.Application.UseWindowSoftInputModeAdjust(Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>(), Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Resize);

            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // Must follow the operator load above: a non-null Operator opens LoginPage, otherwise
            // the operator list opens.
            OpenPage();
            ThemeManager.LoadTheme();
        }


        /// <summary>
        /// The logging extension lets Unity inject Microsoft.Extensions.Logging loggers into
        /// resolved types.
        /// </summary>
        protected override Prism.Ioc.IContainerExtension CreateContainerExtension()
        {
            UnityContainer container = new UnityContainer();
            ILoggerFactory loggerFactory = new LoggerFactory();
            container.AddExtension(new LoggingExtension(loggerFactory));
            return new UnityContainerExtension(container);
        }
        protected override void OnInitialized()
        {

        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // The registrations come with the issue that starts the app (with MainActivity).
        }


        /// <summary>
        /// Reports only exception objects to App Center; other thrown objects are ignored.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception ex)
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                properties.Add("ExceptionType", "UnhandledExceptionEventArgs");
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, properties);
            }
        }


        private async void OpenPage()
        {
            var prismApp = Current as PrismApplication;
            var container = prismApp.Container;
            var globalInfo = container.Resolve<IGlobalInformation>();

            var param = new NavigationParameters();
            if (globalInfo.Operator != null)
            {
                param.Add("Operator", globalInfo.Operator);
                param.Add("TestServerOnlineParam", true); // Pokud se jdu přihlásit, tak to chci jistě
                // The leading slash makes an absolute URI, so the login page becomes the only page
                // under a fresh NavigationPage.
                await NavigationService.NavigateAsync($"/NavigationPage/{nameof(LoginPage)}", param);
            }
            else
            {

                param.Add("OperatorParam", true); // jdu vybírat operátora
                // OperatorParam tells the list page that it is being opened to pick an operator.
                await NavigationService.NavigateAsync($"/NavigationPage/{nameof(ProviderListPage)}", param);
            }
        }

        async void SetLanguage(IGlobalInformation globalInfo, SecureStorage secureStorage)
        {
            String language = await secureStorage.GetLanguageAsync();
            // With no stored language, the device culture is used.
            if (language != null)
            {
                globalInfo.Language = new CultureInfo(language);
            }
            else
            {
                globalInfo.Language = CultureInfo.CurrentCulture;
            }
            // Localized strings from the resource class follow this culture, so it is set before
            // any page is shown.
            MobilKredit.Resources.MobilKredit.Culture = globalInfo.Language;
            CultureInfo.DefaultThreadCurrentCulture = globalInfo.Language;
            // Builds a new culture from the name of the chosen one, and the UI culture is then set
            // to that same instance.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(globalInfo.Language.Name);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            DependencyService.Get<ILocalize>().SetCultureInfo(globalInfo.Language.Name);
        }

        void SetHttpInfo(IGlobalInformation globalInfo)
        {
            IServerConfigConfig serverConfig = Container.Resolve<IServerConfigConfig>();
            serverConfig.Configure(ServerConfigurationAdress);
            IHttpClientFactory httpClientFactory = Container.Resolve<IHttpClientFactory>();
            // Only the two-letter code is sent; for example, "cs-CZ" becomes "cs".
            httpClientFactory.Language = globalInfo.Language.TwoLetterISOLanguageName;
            httpClientFactory.VersionApplication = globalInfo.VersionApplication;
            httpClientFactory.OsVersion = DependencyService.Get<ISpecApplication>().GetOsVersion();
            httpClientFactory.ApiKey = DependencyService.Get<ISpecApplication>().ApiKey;
            // With version 1.2 and OS 10, this gives "Client/MobilKredit2 ClientVersion/1.2
            // OSVersion/10".
            httpClientFactory.UserAgent = $"Client/MobilKredit2 ClientVersion/{httpClientFactory.VersionApplication} OSVersion/{httpClientFactory.OsVersion}";
        }
    }
}
