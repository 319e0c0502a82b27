/*
 * Starts the Prism and Xamarin.Forms application and decides its first page. The base
 * PrismApplication constructor builds the Unity container from CreateContainerExtension and fills
 * it in RegisterTypes before the App constructor body runs, which is why that body can already
 * resolve services. The constructor then converts platform-dependent resources into plain values
 * and starts App Center reporting. It reads the stored language and operator from SecureStorage,
 * blocking on each, and sets the app culture and the HTTP client factory's headers from them.
 * OpenPage then goes to the login page when an operator was stored, or to the provider list when
 * none was.
 */
using Symenex.Common.Services;
using Symenex.Common.Services.Http;
using Symenex.HttpClientMobile;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Services;
using MobilKredit.Services.Accommodation;
using MobilKredit.Services.Gdpr;
using MobilKredit.Symenex.Services;
using MobilKredit.Theme;
using MobilKredit.ViewModels;
using MobilKredit.ViewModels.PopUp;
using MobilKredit.Views;
using MobilKredit.Views.PopUp;
using CommonServiceLocator;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Prism;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Unity;
using Unity;
using Unity.Microsoft.Logging;
using Unity.ServiceLocation;
using Xamarin.Essentials.Implementation;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;

namespace MobilKredit
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Shared static width, 1000 until other code assigns a measured value.
        /// </summary>
        public static double ScreenWidth = 1000;


        // Maximální velikost ColumnDefinition - Icon, musí být vždy dostatečně velké
        public static double MAX_SIZE_ICON = 1024;

        /// <summary>
        /// Passed to IServerConfigConfig.Configure in SetHttpInfo before any HTTP settings are
        /// filled in.
        /// </summary>
        private const string ServerConfigurationAddress = "ordering-server.example/ordering.svc";

        private bool alreadyStartup = false;

        /// <summary>
        /// Two-letter language codes held as a public static list; each is a name new CultureInfo
        /// accepts, the same way SetLanguage builds a culture from a stored name.
        /// </summary>
        public static List<string> Language = new List<string> { "sk","en","cs","ru","de", "pl" };

        public App()
        {

            // Loads the App.xaml resource dictionary, which the loop below needs to be filled
            // before it can rewrite any entries.
            InitializeComponent();
            // Code reads the platform's font sizes and icon font, and the converters, from the
            // resources as plain values, as XAML's StaticResource gets them through the conversion
            // of OnPlatform and ContainerProvider.
            foreach (var key in Resources.Keys.ToList())
                if (Resources[key]?.GetType().Name is "OnPlatform`1" or "ContainerProvider`1")
                    Resources[key] = Resources[key].GetType().GetMethod("op_Implicit").Invoke(null, new[] { Resources[key] });

            // Analytics and Crashes are started before the services are resolved and the stored
            // settings are read, so failures in those later startup steps can be reported.
            AppCenter.Start("android=<android-app-secret>;" +
                    "ios=<ios-app-secret>",
                    typeof(Analytics), typeof(Crashes));


            // These calls are not awaited, so the constructor continues while reporting is being
            // switched on.
            Analytics.SetEnabledAsync(true);
            Crashes.SetEnabledAsync(true);

            // Both are container singletons, so the language and operator set on these instances
            // are the ones every other service sees.
            IGlobalInformation globalInfo = Container.Resolve<IGlobalInformation>();
            SecureStorage settingsService = Container.Resolve<SecureStorage>();

            // Runs before SetHttpInfo, which reads globalInfo.Language to set the request
            // language, and blocks until the stored language is read.
            SetLanguage(globalInfo, settingsService);
            SetHttpInfo(globalInfo);
            // Blocks until the stored operator is read; it must be set before OpenPage, which
            // picks the first page by whether it is null.
            globalInfo.Operator = settingsService.GetOperator().Result;

            // A platform-specific setting that only takes effect on Android, where the window
            // resizes when the soft keyboard opens instead of the keyboard covering the page.
            Xamarin.Forms.PlatformConfiguration.AndroidSpecific.Application.UseWindowSoftInputModeAdjust(Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>(), Xamarin.Forms.PlatformConfiguration.AndroidSpecific.WindowSoftInputModeAdjust.Resize);

            // The handler only reports; it cannot stop the process from ending.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // OpenPage is async void, so it returns at its first await, and LoadTheme runs while
            // the navigation may still be in progress.
            OpenPage();
            ThemeManager.LoadTheme();
        }


        /// <summary>
        /// Builds the Unity container Prism uses; the logging extension lets resolved types receive
        /// ILogger dependencies created by this logger factory.
        /// </summary>
        protected override Prism.Ioc.IContainerExtension CreateContainerExtension()
        {
            UnityContainer container = new UnityContainer();
            ILoggerFactory loggerFactory = new LoggerFactory();
            container.AddExtension(new LoggingExtension(loggerFactory));
            return new UnityContainerExtension(container);
        }
        /// <summary>
        /// Left empty because Prism calls it during the base constructor, before the language and
        /// operator are set; startup navigation is done by OpenPage at the end of the App
        /// constructor instead.
        /// </summary>
        protected override void OnInitialized()
        {

        }

        /// <summary>
        /// Classes that keep state for the whole app (caches, the session, the chosen canteen) are
        /// singletons; ViewModelTasksExecutioner and its token queue are made per view model, which
        /// disposes them.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IGlobalInformation, GlobalInformation>();
            // One instance answers both interfaces, so the address set through one is read through the other.
            var serverConfig = new ServerConfigProvider();
            containerRegistry.RegisterInstance<IServerConfigProvider>(serverConfig);
            containerRegistry.RegisterInstance<IServerConfigConfig>(serverConfig);
            containerRegistry.RegisterSingleton<IHttpClientFactory, HttpClientFactory>();
            containerRegistry.RegisterSingleton<ICatchException, CatchException>();
            containerRegistry.RegisterSingleton<SessionTokenService>();
            containerRegistry.RegisterSingleton<PolicyClientFactory>();
            containerRegistry.RegisterSingleton<IOrderingProxy, OrderingProxy>();
            containerRegistry.RegisterSingleton<ICentralConfigService, CentralConfigService>();
            containerRegistry.RegisterSingleton<IToastMessageService, ToastMessageService>();
            containerRegistry.RegisterSingleton<IMainThread, MainThreadImplementation>();
            containerRegistry.RegisterSingleton<HttpClientCallerService>();
            containerRegistry.RegisterSingleton<SecureStorage>();
            containerRegistry.RegisterSingleton<PictogramService>();
            containerRegistry.RegisterSingleton<MenuService>();
            containerRegistry.RegisterSingleton<UserInfoService>();
            containerRegistry.RegisterSingleton<OrderingService>();
            containerRegistry.RegisterSingleton<RatingService>();
            containerRegistry.RegisterSingleton<ReceiptsService>();
            containerRegistry.RegisterSingleton<AccountBalanceService>();
            containerRegistry.RegisterSingleton<AccountHistoryItemService>();
            containerRegistry.RegisterSingleton<CentralConfigurationService>();
            containerRegistry.RegisterSingleton<GdprService>();
            containerRegistry.RegisterSingleton<AccommodationService>();
            containerRegistry.RegisterSingleton<LoginMethodService>();
            containerRegistry.RegisterSingleton<ApplicationInitializer>();
            containerRegistry.RegisterSingleton<OperatorService>();
            containerRegistry.RegisterSingleton<SmsMessagesService>();
            containerRegistry.RegisterSingleton<ListViewItemsSourceService>();
            containerRegistry.RegisterSingleton<ShowSessionExpiredService>();
            containerRegistry.RegisterSingleton<OrderCalendar>();
            containerRegistry.Register<ViewModelsCancellationTokensQueueService>();
            containerRegistry.Register<ViewModelTasksExecutioner>();

            // Registered so the absolute URIs in OpenPage can put the first page inside a
            // NavigationPage.
            containerRegistry.RegisterForNavigation<NavigationPage>();
            containerRegistry.RegisterForNavigation<ProviderListPage, ProviderListPageViewModel>();
            containerRegistry.RegisterForNavigation<OtherProviderPage, OtherProviderPageViewModel>();
            containerRegistry.RegisterForNavigation<HowToLoginPage, HowToLoginPageViewModel>();
            containerRegistry.RegisterForNavigation<LoginPage, LoginPageViewModel>();
            containerRegistry.RegisterForNavigation<MainPage, MainPageViewModel>();
            containerRegistry.RegisterForNavigation<MenuPage, MenuPageViewModel>();
            containerRegistry.RegisterForNavigation<OrdersPage, OrdersPageViewModel>();
            containerRegistry.RegisterForNavigation<HistoryPage, HistoryPageViewModel>();
            containerRegistry.RegisterForNavigation<RatingPage, RatingPageViewModel>();
            containerRegistry.RegisterForNavigation<ReceiptsPage, ReceiptsPageViewModel>();
            containerRegistry.RegisterForNavigation<AccommodationReceivablesPage, AccommodationReceivablesPageViewModel>();
            containerRegistry.RegisterForNavigation<MenuInfoPage, MenuInfoPageViewModel>();
            containerRegistry.RegisterForNavigation<MenuInfoDetailPage, MenuInfoDetailPageViewModel>();
            containerRegistry.RegisterForNavigation<MenuInfoImagePage, MenuInfoImagePageViewModel>();
            containerRegistry.RegisterForNavigation<OrderCreatedPage, OrderCreatedPageViewModel>();
            containerRegistry.RegisterForNavigation<HistoryInfoPage, HistoryInfoPageViewModel>();
            containerRegistry.RegisterForNavigation<ReceiptsDetailPage, ReceiptsDetailPageViewModel>();
            containerRegistry.RegisterForNavigation<AccommodationReceivablesDetailPage, AccommodationReceivablesDetailPageViewModel>();
            containerRegistry.RegisterForNavigation<UserInfoPage, UserInfoPageViewModel>();
            containerRegistry.RegisterForNavigation<SmsMessageDetailPage, SmsMessageDetailPageViewModel>();
            containerRegistry.RegisterForNavigation<PaymentPage, PaymentPageViewModel>();
            containerRegistry.RegisterForNavigation<ThemesPage, ThemesPageViewModel>();
            containerRegistry.RegisterForNavigation<SettingPage, SettingPageViewModel>();
            containerRegistry.RegisterForNavigation<AboutPage, AboutPageViewModel>();
            containerRegistry.RegisterForNavigation<LoginManagePage, LoginManagePageViewModel>();
            containerRegistry.RegisterForNavigation<GdprPage, GdprPageViewModel>();
            containerRegistry.RegisterForNavigation<GdprApprovPage, GdprApprovPageViewModel>();
            containerRegistry.RegisterForNavigation<CustomPupUpPage, CustomPupUpPageViewModel>();
            containerRegistry.RegisterForNavigation<CancelGdprPopUpPage, CancelGdprPopUpPageViewModel>();
            // Dialogs are registered separately from pages because Prism shows them through its
            // dialog service, not through navigation.
            containerRegistry.RegisterDialog<CustomDialog, CustomDialogViewModel>();
            containerRegistry.RegisterDialog<PaymentBrowserDialog, PaymentBrowserDialogViewModel>();

            // Views/MainPage.xaml.cs asks CommonServiceLocator for the global information.
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(Container.Resolve<IUnityContainer>()));
        }


        /// <summary>
        /// Only objects that are Exception instances are sent; the ExceptionType property marks
        /// them apart from errors tracked elsewhere.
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


        /// <summary>
        /// Uses absolute URIs, so the chosen page replaces the whole navigation stack and becomes
        /// the root inside a new NavigationPage.
        /// </summary>
        private async void OpenPage()
        {
            var prismApp = Current as PrismApplication;
            var container = prismApp.Container;
            var globalInfo = container.Resolve<IGlobalInformation>();

            var param = new NavigationParameters();
            // With a stored operator the user goes to login, and the operator travels in the
            // "Operator" parameter. Without one, "OperatorParam" tells the provider list that an
            // operator is being chosen.
            if (globalInfo.Operator != null)
            {
                param.Add("Operator", globalInfo.Operator);
                param.Add("TestServerOnlineParam", true); // Pokud se jdu přihlásit, tak to chci jistě
                await NavigationService.NavigateAsync($"/NavigationPage/{nameof(LoginPage)}", param);
            }
            else
            {

                param.Add("OperatorParam", true); // jdu vybírat operátora
                await NavigationService.NavigateAsync($"/NavigationPage/{nameof(ProviderListPage)}", param);
            }
        }

        /// <summary>
        /// Chooses the stored culture name, or the device's current culture when none is stored,
        /// and applies it to the resource strings, the threads and the platform code. For example,
        /// a stored "cs" makes the resource strings and number and date formatting Czech.
        /// </summary>
        void SetLanguage(IGlobalInformation globalInfo, SecureStorage secureStorage)
        {
            // Blocks the calling thread until secure storage answers; a null result means no
            // language was ever saved.
            String language = secureStorage.GetLanguageAsync().Result;
            if (language != null)
            {
                globalInfo.Language = new CultureInfo(language);
            }
            else
            {
                globalInfo.Language = CultureInfo.CurrentCulture;
            }
            // Sets the culture the generated resource class uses to look up its strings.
            MobilKredit.Resources.MobilKredit.Culture = globalInfo.Language;
            // Applies to threads created later, while the two lines below set the current thread
            // directly.
            CultureInfo.DefaultThreadCurrentCulture = globalInfo.Language;
            // Builds a new CultureInfo from the name rather than reusing globalInfo.Language, so
            // the thread gets its own instance of that culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(globalInfo.Language.Name);
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            // Passes the same culture name to the platform implementation so native code uses it
            // too.
            DependencyService.Get<ILocalize>().SetCultureInfo(globalInfo.Language.Name);
        }

        /// <summary>
        /// Fills the shared HTTP client factory with the server address, language, versions and
        /// key, so requests made later carry them.
        /// </summary>
        void SetHttpInfo(IGlobalInformation globalInfo)
        {
            IServerConfigConfig serverConfig = Container.Resolve<IServerConfigConfig>();
            serverConfig.Configure(ServerConfigurationAddress);
            IHttpClientFactory httpClientFactory = Container.Resolve<IHttpClientFactory>();
            // Only the two-letter code is sent, so a culture such as "cs-CZ" becomes "cs".
            httpClientFactory.Language = globalInfo.Language.TwoLetterISOLanguageName;
            httpClientFactory.VersionApplication = globalInfo.VersionApplication;
            httpClientFactory.OsVersion = DependencyService.Get<ISpecApplication>().GetOsVersion();
            httpClientFactory.ApiKey = DependencyService.Get<ISpecApplication>().ApiKey;
            // Built from the two properties set just above, so it must come after them; with
            // version 2.1 and OS 13 it reads "Client/MobilKredit2 ClientVersion/2.1 OSVersion/13".
            httpClientFactory.UserAgent = $"Client/MobilKredit2 ClientVersion/{httpClientFactory.VersionApplication} OSVersion/{httpClientFactory.OsVersion}";
        }
    }
}
