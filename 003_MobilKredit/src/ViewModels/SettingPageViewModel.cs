using System.Threading.Tasks;
using MobilKredit.Dependencies;
using MobilKredit.Exceptions;
using MobilKredit.Extensions;
using MobilKredit.Models;
using MobilKredit.Services;
using MobilKredit.Theme;
using MobilKredit.ViewModels.PopUp;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Forms;

namespace MobilKredit.ViewModels
{
    /// <summary>
    /// The settings that every tab opens. The display switches are kept in secure storage, where
    /// the next login reads them, and take effect for the current user at once. A new language or
    /// theme is stored and takes effect when the app restarts.
    /// </summary>
    public class SettingPageViewModel : ViewModelBase, IInitializeAsync
    {
        private readonly SecureStorage _secureStorage;
        private readonly OperatorService _operatorService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private readonly IToastMessageService _toastMessageService;
        private readonly IDialogService _dialogService;
        private bool _showImage;
        private bool _showOrdered;
        private bool _showMessagesAfterStartup;
        private bool _isBusyLogout;
        private bool _isBusyChangingProvider;

        public SettingPageViewModel(INavigationService navigationService,
            IGlobalInformation globalInfo,
            SecureStorage secureStorage,
            OperatorService operatorService,
            ViewModelTasksExecutioner viewModelTasksExecutioner,
            IToastMessageService toastMessageService,
            IDialogService dialogService) : base(navigationService)
        {
            GlobalInfo = globalInfo;
            _secureStorage = secureStorage;
            _operatorService = operatorService;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _toastMessageService = toastMessageService;
            _dialogService = dialogService;
            ChangeLanguageCommand = new DelegateCommand(async () => await ChangeLanguage());
            ChangeThemeCommand = new DelegateCommand(async () => await NavigationService.NavigateAsync("ThemesPage"));
            LoginManageCommand = new DelegateCommand(async () => await NavigationService.NavigateAsync(nameof(Pages.LoginManagePage)));
            AboutCommand = new DelegateCommand(async () => await NavigationService.NavigateAsync(nameof(Pages.AboutPage)));
            GdprCommand = new DelegateCommand(async () => await NavigationService.NavigateAsync("GdprPage"));
            LogoutCommand = new DelegateCommand(async () => await Logout());
            ChangeProviderCommand = new DelegateCommand(async () => await ChangeProvider());
        }

        public DelegateCommand ChangeLanguageCommand { get; }
        public DelegateCommand ChangeThemeCommand { get; }
        public DelegateCommand LoginManageCommand { get; }
        public DelegateCommand AboutCommand { get; }
        public DelegateCommand GdprCommand { get; }
        public DelegateCommand LogoutCommand { get; }
        public DelegateCommand ChangeProviderCommand { get; }

        public IGlobalInformation GlobalInfo { get; }

        /// <summary>
        /// The name of the language the app runs in.
        /// </summary>
        public string Language => GlobalInfo.Language.NativeName;

        /// <summary>
        /// The ends of the current theme's gradient, as the theme list draws it.
        /// </summary>
        public Color ColorStart => ThemeManager.GetColor("Color1");
        public Color ColorEnd => ThemeManager.GetColor("Color5");

        public bool ShowImage
        {
            get => _showImage;
            set => SetProperty(ref _showImage, value, () =>
            {
                _secureStorage.SetShowImage(value);
                GlobalInfo.User.ShowImage = value;
            });
        }

        public bool ShowOrdered
        {
            get => _showOrdered;
            set => SetProperty(ref _showOrdered, value, () =>
            {
                _secureStorage.SetShowOrdered(value);
                GlobalInfo.User.ShowOrdered = value;
            });
        }

        public bool ShowMessagesAfterStartup
        {
            get => _showMessagesAfterStartup;
            set => SetProperty(ref _showMessagesAfterStartup, value, () =>
            {
                _secureStorage.SetShowMessagesAfterStartup(value);
                GlobalInfo.User.ShowSmsMessages = value;
            });
        }

        public bool IsBusyLogout
        {
            get => _isBusyLogout;
            set => SetProperty(ref _isBusyLogout, value);
        }

        public bool IsBusyChangingProvider
        {
            get => _isBusyChangingProvider;
            set => SetProperty(ref _isBusyChangingProvider, value);
        }

        /// <summary>
        /// The switches show what is stored; reading them stores nothing.
        /// </summary>
        public async Task InitializeAsync(INavigationParameters parameters)
        {
            SetProperty(ref _showImage, await _secureStorage.GetShowImage(), nameof(ShowImage));
            SetProperty(ref _showOrdered, await _secureStorage.GetShowOrdered(), nameof(ShowOrdered));
            SetProperty(ref _showMessagesAfterStartup, await _secureStorage.GetShowMessagesAfterStartup(), nameof(ShowMessagesAfterStartup));
        }

        /// <summary>
        /// Offers the app's languages; the chosen one is stored and the app restarted, so that it
        /// starts in that culture. Closing the dialog changes nothing.
        /// </summary>
        private async Task ChangeLanguage()
        {
            var parameters = await _dialogService.CustomDialog(Resources.MobilKredit.SelectLanguage, App.Language.ToArray());
            var language = parameters.GetValue<string>(CustomDialogViewModel.ReturnArgumentParam);
            if (language == null)
                return;

            await _secureStorage.SetLanguageAsync(language);
            if (Device.RuntimePlatform == Device.Android)
                DependencyService.Get<INativeServices>().RestartApp();
        }

        private async Task Logout()
        {
            IsBusyLogout = true;
            try
            {
                await EndSession();
            }
            finally
            {
                IsBusyLogout = false;
            }

            // As after an expired session: the login page of the same provider, with nothing of
            // the session left to go back to.
            var parameters = new NavigationParameters();
            parameters.Add(LoginPageViewModel.OperatorParam, GlobalInfo.Operator);
            await NavigationService.NavigateAsync($"/NavigationPage/{nameof(Pages.LoginPage)}", parameters);
        }

        private async Task ChangeProvider()
        {
            IsBusyChangingProvider = true;
            try
            {
                await EndSession();
            }
            finally
            {
                IsBusyChangingProvider = false;
            }

            // As from the login page: the public providers and the other-provider entry.
            var parameters = new NavigationParameters();
            parameters.Add(ProviderListPageViewModel.OtherProviderParam, true);
            await NavigationService.NavigateAsync($"/NavigationPage/{nameof(Pages.ProviderListPage)}", parameters);
        }

        /// <summary>
        /// Logs out on the server (or from the OIDC provider). The user is cleared even when that
        /// fails; the failure is shown.
        /// </summary>
        private async Task EndSession()
        {
            try
            {
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(_operatorService.LogoutAsync);
            }
            catch (NetworkErrorException ex)
            {
                _toastMessageService.LongAlert(ex.Message);
            }
        }

        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }
    }
}
