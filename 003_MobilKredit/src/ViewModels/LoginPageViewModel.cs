/*
 * Drives the login screen: it takes the provider handed over by navigation, reads that provider's
 * settings to choose which login controls to show, and signs the user in either by name and
 * password or through OpenID Connect. InitializeAsync and SetLoginMethod set GlobalInfo.Operator
 * and call InitUrl with its server address, and Login, LoginOpenId and Authenticate use that
 * operator afterwards. Authenticate initialises the session, loads settings and pictograms,
 * restores the stored canteen choice, saves the login and replaces the navigation stack with the
 * main page. Choices from the pop-ups opened by HamburgerAction and SelectSavedUser come back
 * through OnNavigatedTo. Long calls are wrapped in BeginUpdate/EndUpdate, and network errors
 * become toasts.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Symenex.Common.Utils;
using IdentityModel.OidcClient;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using MobilKredit.Exceptions;
using Microsoft.Extensions.Logging;
using MobilKredit.Symenex.Models;
using MobilKredit.Extensions;

namespace MobilKredit.ViewModels
{
    public partial class LoginPageViewModel : ViewModelBase, IInitializeAsync, INavigationAware, INavigatedAware
    {
        /// <summary>
        /// Navigation parameter keys. InitializeAsync reads OperatorParam, OtherUserParam and
        /// SavedUsersParameter, and SavedUsersParameter is also the property name raised by the
        /// SavedUsers setter.
        /// </summary>
        public const string TestServerOnlineParam = "TestServerOnlineParam";
        public const string SavedUsersParameter = "SavedUsers";
        public const string OperatorParam = "Operator";
        public const string OtherUserParam = "OtherUser";
        public const string CancelLoginParam = "CancelLoginParam";
        
        /// <summary>
        /// ReturnValue tags of the two pop-ups this page opens. OnNavigatedTo tells the pop-ups
        /// apart by these tags and reads the picked value under the same key.
        /// </summary>
        private const string PopUpSavedUser = "PopUpSavedUser"; 
        private const string PopUpNavigationPage = "PopUpNavigationPage";

        private readonly IPageDialogService _pageDialogService;
        private readonly OperatorService _operatorService;
        private IGlobalInformation _globalInfo;
        private string _password;
        private string _username;
        private InstallationInfo _selectedOperator;
        private string _operatorOther;
        private bool _showHowToLogin;
        private bool _visibilityQuestionButtonHowToLogin;
        private bool _saveLogin;
        private ObservableCollection<SaveUsers> _savedUsers;
        private SecureStorage _secureStorage { get; set; }

        private bool _isPasswordVisible;
        private string _isPasswordImage;

        private bool _isVisibleSaveUsers = false;

        private readonly LoginMethodService _loginMethodService;
        private readonly SmsMessagesService _smsMessagesService;
        private readonly ILogger<LoginPageViewModel> _logger;
        private readonly ApplicationInitializer _applicationInitializer;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private readonly IToastMessageService _toastMessageService;
        private readonly ShowSessionExpiredService _showSessionExpiredService;
        /// <summary>
        /// Maps each translated caption shown in the hamburger pop-up to the page it opens. The map
        /// is rebuilt on every HamburgerAction, and OnNavigatedTo reads it back using the caption
        /// the pop-up returns.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> pages;

        public DelegateCommand SelectSavedUserCommand { get; }
        public DelegateCommand HamburgerCommand { get; }
        public DelegateCommand ChangeProviderCommand { get; }
        public DelegateCommand ShowPasswordCommand { get; }
        public DelegateCommand LoginOpenIdCommand { get; }
        public DelegateCommand LoginCommand { get; }
        public IGlobalInformation GlobalInfo
        {
            get => _globalInfo;
            set => SetProperty(ref _globalInfo, value);
        }
        public InstallationInfo SelectedOperator
        {
            get => _selectedOperator;
            set => SetProperty(ref _selectedOperator, value);
        }
        public bool IsPasswordVisible
        {
            get => _isPasswordVisible;
            set => SetProperty(ref _isPasswordVisible, value);
        }
        public string IsPasswordImage
        {
            get => _isPasswordImage;
            set => SetProperty(ref _isPasswordImage, value);
        }
        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }
        public bool ShowHowToLogin
        {
            get => _showHowToLogin;
            set => SetProperty(ref _showHowToLogin, value);
        }
        public bool QuestionButtonHowToLogin
        {
            get => _visibilityQuestionButtonHowToLogin;
            set => SetProperty(ref _visibilityQuestionButtonHowToLogin, value);
        }
        public bool SaveLogin
        {
            get => _saveLogin;
            set => SetProperty(ref _saveLogin, value);
        }

        /// <summary>
        /// Strips the configured OIDC login prefix from the start of the name before it is stored.
        /// PrefixLogin is matched literally, dots and brackets included. With prefix "ab" and name
        /// "abjan", the result is "jan".
        /// </summary>
        private string RemovePrefix(string username)
        {
            if (_loginMethodService != null && _loginMethodService.Oidc != null && !string.IsNullOrWhiteSpace(_loginMethodService.Oidc.PrefixLogin))
            {
                return Regex.Replace(username, "^" + Regex.Escape(_loginMethodService.Oidc.PrefixLogin), "");
            }

            return username;
        }
        public string OperatorOther
        {
            get => _operatorOther;
            set
            {
                // Null and unchanged values are ignored, so the installation lookup runs only when
                // the text really changes. SetInstallationInfoAboutNewOperator is not awaited, so
                // the property change below is raised before SelectedOperator is filled.
                if(value == null)
                    return;
                
                if (value == _operatorOther)
                    return;
                
                _operatorOther = value;
                SetInstallationInfoAboutNewOperator();
                RaisePropertyChanged();
            }
        }

        private async Task SetInstallationInfoAboutNewOperator()
        {
            BeginUpdate();
            try
            {
                // Looks up the installation for the operator text through the task queue. On a
                // network error SelectedOperator keeps its previous value and the error message is
                // shown as a toast.
                SelectedOperator = await _viewModelTasksExecutioner.ExecuteTaskWithQueue<string, InstallationInfo>(_operatorOther, _operatorService.GetInstallationInfoAsync);
            }
            catch (NetworkErrorException ex)
            {
                _toastMessageService.LongAlert(ex.Message);
            }
            finally
            {
                EndUpdate();
            }
            // The how-to-login button is shown again whether or not the lookup succeeded.
            QuestionButtonHowToLogin = true;
        }

        public ObservableCollection<SaveUsers> SavedUsers
        {
            get => _savedUsers;
            set
            {
                SetProperty(ref _savedUsers, value, SavedUsersParameter);
                // The saved-user picker is visible only when at least one login is stored for the
                // current provider.
                IsVisibleSaveUsers = value.Count > 0;
            }
        }
        public bool IsVisibleSaveUsers
        {
            get => _isVisibleSaveUsers;
            set => SetProperty(ref _isVisibleSaveUsers, value);
        }

        private bool _isOidcLogin;
        public bool IsOidcLogin
        {
            get => _isOidcLogin;
            set => SetProperty(ref _isOidcLogin, value);
        }

        private bool _isKreditLogin;
        public bool IsKreditLogin
        {
            get => _isKreditLogin;
            set => SetProperty(ref _isKreditLogin, value);
        }

        public LoginPageViewModel(ILogger<LoginPageViewModel> logger,
            IPageDialogService pageDialogService,
            INavigationService navigationService,
            LoginMethodService loginMethodService,
            IGlobalInformation globalInfo,
            MenuService menuService,
            OperatorService operatorService,
            SecureStorage secureStorage,
            SmsMessagesService smsMessagesService,
            ApplicationInitializer applicationInitializer,
            ViewModelTasksExecutioner viewModelTasksExecutioner,
            IToastMessageService toastMessageService,
            ShowSessionExpiredService showSessionExpiredService) : base(navigationService)
        {
            _logger = logger;
            _applicationInitializer = applicationInitializer;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _toastMessageService = toastMessageService;
            _showSessionExpiredService = showSessionExpiredService;
            _loginMethodService = loginMethodService;
            _smsMessagesService = smsMessagesService;
            IsPasswordVisible = true;
            IsPasswordImage = FontAwesomeIcons.Eye;
            _secureStorage = secureStorage;
            _operatorService = operatorService;
            _pageDialogService = pageDialogService;
            menuService.Canteen = null;
            GlobalInfo = globalInfo;
            // Waits synchronously on secure storage to prefill name and password when auto-login
            // is allowed. The password starts visible with the Eye icon, matching the pairing used
            // by ShowPassword.
            if (_secureStorage.GetCanAutoLoginAsync().Result)
            {   
                var storedLogin = _secureStorage.GetLogin().Result;
                Username = storedLogin.Item1;
                Password = storedLogin.Item2;
            }
            ShowHowToLogin = true;
            QuestionButtonHowToLogin = true;
            SaveLogin = false;
            HamburgerCommand = new DelegateCommand(async () => await HamburgerAction());
            ChangeProviderCommand = new DelegateCommand(async () => await ChangeProvider());
            ShowPasswordCommand = new DelegateCommand(ShowPassword);
            LoginCommand = new DelegateCommand(async () => await Login());
            LoginOpenIdCommand = new DelegateCommand(async () => await LoginOpenId());
            SelectSavedUserCommand = new DelegateCommand(async () => await SelectSavedUser());
        }
        
        /// <summary>
        /// Metoda wykonująca polecenie autoryzacji użytkownika. 
        /// </summary>
        private async Task Authenticate(string username, string password)
        {
            BeginUpdate();
            try
            {
                // isOidc marks a login made through the OIDC flow. Such logins are not written by
                // SaveLogin below, because the password is then an access token. Both fields empty
                // with IsOidcLogin set is the OIDC path, which LoginOpenId reaches by passing
                // null, null.
                bool isOidc = false;

                // Próba logowania przez OpenID
                if (string.IsNullOrWhiteSpace(username) && string.IsNullOrWhiteSpace(password) && IsOidcLogin)
                {
                    // The identity provider login runs through the queue. On error the method
                    // returns silently, and finally still balances BeginUpdate. Otherwise the
                    // preferred_username claim becomes the name and the access token takes the
                    // place of the password.
                    var resultOidc = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(_loginMethodService.LoginOidc);

                    if (resultOidc.IsError)
                        return;

                    username = resultOidc.User.FindFirst("preferred_username").Value;
                    password = resultOidc.AccessToken;
                    isOidc = true;
                }
                else if (string.IsNullOrWhiteSpace(username) && string.IsNullOrWhiteSpace(password))
                {
                    // Both fields are empty and OIDC is off, so only an information alert is shown
                    // and no server call is made.
                    await _pageDialogService.DisplayAlertAsync(MobilKredit.Resources.MobilKredit.Information, MobilKredit.Resources.MobilKredit.LoginMessage, MobilKredit.Resources.MobilKredit.Ok);
                    return;
                }

                //Konfigurujemy nasz Settings i inicjujemy aplikację
                bool result = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(username, password, GlobalInfo.Operator.ServerUrl, _operatorService.InitialApplicationAsync);
                  
                // Settings are read only if SetLoginMethod left none. Settings and pictograms are
                // loaded even when InitialApplicationAsync returned false, and only after that
                // does a false result stop the login.
                if (GlobalInfo.SystemSettings == null)
                    GlobalInfo.SystemSettings = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(true, _operatorService.GetSettingsAsync);
                // ładujemy obrazki na pulpit
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(_operatorService.LoadPictogramsAsync);

                if (!result)
                    return;

                _smsMessagesService.FadedOpacityActivated = false;

                try
                {
                    // choose the right Canteen
                    var canteen = await _secureStorage.GetSelectedCanteenAsync(GlobalInfo.GetKeyToStoreCanteen());

                    // The canteen is first looked up under the key from GetKeyToStoreCanteen. If
                    // none is found there, it is looked up under the hash of the user name, and a
                    // hit is copied to the first key so the next login finds it directly.
                    if (canteen == null)
                    {
                        canteen = await _secureStorage.GetSelectedCanteenAsync(GlobalInfo.User.Name.GetHashCode().ToString());

                        if (canteen != null)
                        {
                            await _secureStorage.SetSelectedCanteenAsync(GlobalInfo.GetKeyToStoreCanteen(), canteen);
                        }
                    }
                }
                catch (SessionUserNotLoggedInException e)
                {
                    // A lost session during the canteen lookup shows the expired-session dialog
                    // but does not stop the navigation below.
                    await _showSessionExpiredService.ShowSessionExpiredDialog(e);
                }

                // RemovePrefix strips the OIDC prefix that Login adds, so the stored name is the
                // one the user typed; the SaveLogin switch is passed along with it.
                if (!isOidc)
                    _secureStorage.SaveLogin(RemovePrefix(username), password, SaveLogin);

                var selectedTabQuery = "?selectedTab=MenuPage";
                // ShowAtStartup campaigns open on the rating tab instead of the menu.
                if (GlobalInfo.SystemSettings.CampaignMode == Ordering.Domain.Models.CampaignMode.ShowAtStartup)
                {
                    selectedTabQuery = "?selectedTab=RatingPage";
                }

                var checkForSmsMessages = GlobalInfo.SystemSettings.IsSmsMessages && GlobalInfo.User.ShowSmsMessages;
                if(checkForSmsMessages)
                    checkForSmsMessages = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(_smsMessagesService.IsUnreadSmsMessages);
                if (checkForSmsMessages) 
                {
                    await NavigationService.NavigateAsync("app:///NavigationPage/MainPage" + selectedTabQuery + "/UserInfoPage");
                }
                else 
                {
                    await NavigationService.NavigateAsync("app:///NavigationPage/MainPage" + selectedTabQuery);
                }
            }
            catch (UnauthorizedException)
            {
                // Credentials rejected by the server show the generic login message as a toast.
                _toastMessageService.LongAlert(MobilKredit.Resources.MobilKredit.LoginMessage);
            }
            catch (NetworkErrorException ex)
            {
                _toastMessageService.LongAlert(ex.Message);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// The login-method flags are reset here on every navigation to this page, then set from
        /// the provider's settings. A saved login handed over by the provider list fills the fields.
        /// </summary>
        public async Task InitializeAsync(INavigationParameters parameters)
        {
            IsOidcLogin = false;
            IsKreditLogin = false;
            SaveLogin = await _secureStorage.GetCanAutoLoginAsync();
            // The list is emptied before any provider is known, which also hides the saved-user
            // picker until SetLoginMethod reloads it.
            SavedUsers = new ObservableCollection<SaveUsers>();
            if (parameters.ContainsKey(OperatorParam))
            {
                if (parameters[OperatorParam] is InstallationInfo selectedOperator)
                {
                    SelectedOperator = selectedOperator;
                    
                    // With OtherUserParam present, the provider is set up but no saved login is
                    // copied into the fields. Otherwise a SaveUsers passed under
                    // SavedUsersParameter fills name and password after the login method is known.
                    if (parameters.ContainsKey(OtherUserParam))
                    { 
                        GlobalInfo.Operator = selectedOperator;
                        await SetLoginMethod();
                        return;
                    }
                    GlobalInfo.Operator = selectedOperator;
                    await SetLoginMethod();
                    if (parameters.ContainsKey(SavedUsersParameter) && parameters[SavedUsersParameter] is SaveUsers savedUser)
                    {
                        Username = savedUser.Login;
                        Password = savedUser.Password;
                    }
                }
            }    
        }

        /// <summary>
        /// Points the calls at the provider's ordering server, reads its settings (they need no
        /// session) and shows the fields and buttons that its authorization type calls for: name
        /// and password for the Kredit and LDAP kinds, the OIDC button for the OIDC kinds, both
        /// for OIDC combined with Kredit. Settings that cannot be read leave name and password.
        /// </summary>
        private async Task SetLoginMethod()
        {
            // Saved logins are stored per provider, keyed by the operator's Key.
            SavedUsers = new ObservableCollection<SaveUsers>(await _secureStorage.GetSaveUsers(GlobalInfo.Operator.Key));
            BeginUpdate();
            try
            {
                _applicationInitializer.InitUrl(GlobalInfo.Operator.ServerUrl);
                // Clearing first means a failed read leaves null instead of the previous
                // provider's settings. A null type then gives IsOidcLogin false and IsKreditLogin
                // true, so only name and password are offered.
                GlobalInfo.SystemSettings = null;
                GlobalInfo.SystemSettings = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(true, _operatorService.GetSettingsAsync);
            }
            catch (NetworkErrorException ex)
            {
                _toastMessageService.LongAlert(ex.Message);
            }
            finally
            {
                EndUpdate();
            }
            var type = GlobalInfo.SystemSettings?.AuthorizationType;
            IsOidcLogin = type == AuthorizationType.Oidc || type == AuthorizationType.OidcKreditCombined;
            IsKreditLogin = type != AuthorizationType.Oidc;
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Takes the choice made in the pop-ups this page opens: a page from the menu, or a saved
        /// login that fills the fields. Coming back, the saved logins are read again: they may
        /// have been changed on LoginManagePage.
        /// </summary>
        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            // Any return to this page reloads the saved logins for the current provider.
            if (parameters.GetNavigationMode() == NavigationMode.Back && GlobalInfo.Operator != null)
                SavedUsers = new ObservableCollection<SaveUsers>(await _secureStorage.GetSaveUsers(GlobalInfo.Operator.Key));
            // Only a return from a pop-up, which is marked by ReturnValue, goes on to the switch.
            if (parameters.GetNavigationMode() != NavigationMode.Back || !parameters.ContainsKey("ReturnValue"))
                return;

            switch (parameters["ReturnValue"] as string)
            {
                case PopUpNavigationPage when parameters[PopUpNavigationPage] is string caption:
                    // The caption is mapped back through pages. The provider entry goes through
                    // ChangeProvider so that OtherProvider is passed; any other entry is navigated
                    // to by its page name.
                    if (pages[caption] == "ProviderListPage")
                        await ChangeProvider();
                    else
                        await NavigationService.NavigateAsync(pages[caption]);
                    break;
                case PopUpSavedUser when parameters[PopUpSavedUser] is string login:
                    // The login picked in the saved-user pop-up is matched in SavedUsers, copied
                    // into the fields and submitted at once through Login.
                    var savedUser = SavedUsers.First(x => x.Login == login);
                    Username = savedUser.Login;
                    Password = savedUser.Password;
                    await Login();
                    break;
            }
        }

        protected override void DestroyInt()
        {
            base.DestroyInt();
            // The task queue belongs to this view model and is disposed together with it.
            _viewModelTasksExecutioner.Dispose();
        }

        private async Task SelectSavedUser()
        {
            // Saved logins are loaded per provider, so without a provider there is nothing to
            // offer.
            if (SelectedOperator == null)
                return;

            await NavigationService.CustomPopUp(SavedUsers.Select(x => x.Login).ToArray(), PopUpSavedUser);
        }

        private async Task Login()
        {
            BeginUpdate();
            try
            {
                string username = Username;

                // When the server reports OIDC as a login method and OIDC data is present, the
                // OIDC prefix is put in front of the typed name. For example, prefix "ab" and name
                // "jan" give "abjan", which RemovePrefix turns back into "jan" before saving. If
                // both fields are empty and IsOidcLogin is set, Authenticate starts the OIDC flow
                // instead.
                if (await IsOidcLoginMethod() && _loginMethodService.Oidc != null)
                {
                    username = _loginMethodService.Oidc.PrefixLogin + Username;
                }

                await Authenticate(username, Password);
            }
            catch (NetworkErrorException ex)
            {
                _toastMessageService.LongAlert(ex.Message);
            }
            catch (AuthenticationFailedException)
            {
                _toastMessageService.LongAlert(MobilKredit.Resources.MobilKredit.LoginMessage);
            }
            finally
            {
                EndUpdate();
            }
        }
        private async Task LoginOpenId()
        {
            BeginUpdate();
            try
            {
                // Null name and password send Authenticate into its OIDC branch, but only if
                // IsOidcLogin is also set; otherwise it shows the empty-fields alert. If the
                // server reports no OIDC method, nothing happens.
                if (await IsOidcLoginMethod())
                    await Authenticate(null, null);
            }
            catch (NetworkErrorException ex)
            {
                _toastMessageService.LongAlert(ex.Message);
            }
            catch (AuthenticationFailedException)
            {
                _toastMessageService.LongAlert(MobilKredit.Resources.MobilKredit.LoginMessage);
            }
            finally
            {
                EndUpdate();
            }
        }

        private async Task<bool> IsOidcLoginMethod()
        {
            try
            {
                // A 404 or 500 inside the network error counts as no OIDC method. Other network
                // errors propagate to the caller, which shows them as a toast.
                return await _viewModelTasksExecutioner.ExecuteTaskWithQueue(_loginMethodService.GetOidcMethodAsync);
            }
            catch (NetworkErrorException e) when (e.InnerException is Exception404 || e.InnerException is Exception500)
            {
                return false;
            }
        }

        private void ShowPassword()
        {
            IsPasswordVisible = !IsPasswordVisible;
            // Visible is paired with Eye and hidden with EyeSlash, the same pairing set in the
            // constructor.
            IsPasswordImage = IsPasswordVisible ? FontAwesomeIcons.Eye : FontAwesomeIcons.EyeSlash;
        }

        /// <summary>
        /// Otwieramy naszą stronę z operatorem.
        /// </summary>
        private async Task ChangeProvider()
        {
            var param = new NavigationParameters();
            param.Add("OtherProvider", true);

            await NavigationService.NavigateAsync("ProviderListPage", param);
        }
       

        /// <summary>
        /// Otwieramy boczną zakładkę.
        /// </summary>
        private async Task HamburgerAction()
        {
            pages = new System.Collections.Generic.Dictionary<string, string>()
            {
                { MobilKredit.Resources.MobilKredit.About, "AboutPage" },
                { MobilKredit.Resources.MobilKredit.LoginManage, "LoginManagePage" },
                { MobilKredit.Resources.MobilKredit.ChangeProvider, "ProviderListPage" }
            };

            // The captions are listed in the pop-up, and the one picked returns to OnNavigatedTo
            // under PopUpNavigationPage.
            await NavigationService.CustomPopUp(pages.Keys.ToArray(), PopUpNavigationPage);  
        }

        private void LogStackTrace(Exception ex)
        {
            _logger.Log(LogLevel.Debug, ex.StackTrace, "");
        }
    }
}
