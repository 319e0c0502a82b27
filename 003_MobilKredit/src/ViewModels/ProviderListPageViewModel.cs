/*
 * Lists the available operators and handles the choice of one. Initialize loads the public
 * installation infos and appends one extra entry: the stored operator when it is missing from the
 * list, otherwise a placeholder named OtherProvider with key "JiPro". Tapping an item points the
 * HTTP client at the operator's key. ClickedListView then either forwards the placeholder to
 * OtherProviderPage, or fetches, tests and confirms the real operator before showing a saved-user
 * pop-up or HowToLoginPage. Pop-up answers come back through OnNavigatedTo with a "ReturnValue"
 * naming the pop-up. pages and _savedUsers are filled before each pop-up opens and read when it
 * answers.
 */
using Symenex.HttpClientMobile;
using MobilKredit.Exceptions;
using MobilKredit.Extensions;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace MobilKredit.ViewModels
{
    public class ProviderListPageViewModel : ViewModelBase, IInitialize, INavigationAware
    {
        public const string OperatorParam = "OperatorParam";
        /// <summary>
        /// The presence of this key, whatever its value, makes Initialize append the placeholder
        /// instead of the stored operator; OnNavigatedTo adds it when the menu leads back to this
        /// page.
        /// </summary>
        public const string OtherProviderParam = "OtherProvider";
        /// <summary>
        /// These two names tell OnNavigatedTo which pop-up answered; each is also the parameter key
        /// holding that pop-up's selection.
        /// </summary>
        private const string PopUpNavigationPage = "PopUpNavigationPage";
        private const string PopUpSavedUser = "PopUpSavedUser";

        private readonly OperatorService _operatorService;
        private readonly IPageDialogService _dialogService;
        /// <summary>
        /// Maps menu labels to page names; it is built in HamburgerAction and read in
        /// OnNavigatedTo, and it is null until the menu has opened once.
        /// </summary>
        Dictionary<string, string> pages;
        private SecureStorage _secureStorage;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private readonly IToastMessageService _toastMessageService;
        private IGlobalInformation _globalInfo;
        private List<Operator> _operators;
        /// <summary>
        /// Last resolved operator, kept across the pop-up round trip so OnNavigatedTo can pass it
        /// on.
        /// </summary>
        private InstallationInfo _installationInfo = null;
        /// <summary>
        /// Saved users of the tapped operator, filled just before the saved-user pop-up and
        /// searched by login when it answers.
        /// </summary>
        private ObservableCollection<SaveUsers> _savedUsers;

        public ProviderListPageViewModel(OperatorService operatorService,
                                         IPageDialogService dialogService,
                                         SecureStorage secureStorage,
                                         INavigationService navigationService,
                                         IGlobalInformation globalInfo,
                                         IHttpClientFactory httpClientFactory,
                                         ViewModelTasksExecutioner viewModelTasksExecutioner,
                                         IToastMessageService toastMessageService) : base(navigationService)
        {
            _secureStorage = secureStorage;
            _httpClientFactory = httpClientFactory;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _toastMessageService = toastMessageService;
            _operatorService = operatorService;
            _dialogService = dialogService;
            GlobalInfo = globalInfo;
            Operators = new List<Operator>();

            HamburgerCommand = new DelegateCommand(async () => await HamburgerAction());
            ItemTappedCommand = new DelegateCommand<Operator>(async(Operator selectedOperator) => await ItemTapped(selectedOperator));
        }

        public DelegateCommand HamburgerCommand { get; }
        public DelegateCommand<Operator> ItemTappedCommand { get; set; }

        public IGlobalInformation GlobalInfo
        {
            get => _globalInfo;
            set => SetProperty(ref _globalInfo, value);
        }

        public List<Operator> Operators
        {
            get => _operators;
            set => SetProperty(ref _operators, value);
        }

        private async Task ClickedListView(Operator selectedItem)
        {
            BeginUpdate();
            try
            {
                INavigationParameters parameters = new NavigationParameters();

                // The placeholder path needs both the localized OtherProvider name and the "JiPro"
                // key; any other item goes through the fetch and server test.
                if (selectedItem.Name == Resources.MobilKredit.OtherProvider && selectedItem.Key == "JiPro")
                {
                    _installationInfo = new InstallationInfo() {Name = selectedItem.Name, Key = selectedItem.Key};
                }
                else
                {
                    // Nested inside the outer busy state; each level has its own EndUpdate, so the
                    // early returns below still end both.
                    BeginUpdate();
                    try
                    {
                        _installationInfo = await _viewModelTasksExecutioner.ExecuteTaskWithQueue<string, InstallationInfo>(selectedItem.Key, _operatorService.GetInstallationInfoAsync);
                    }
                    catch (NetworkErrorException ex)
                    {
                        _toastMessageService.LongAlert(ex.Message);
                        // Returning here leaves GlobalInfo.Operator and secure storage unchanged.
                        return;
                    }
                    finally
                    {
                        EndUpdate();
                    }
                    InformationText = _installationInfo.Name;

                    // Probes the operator's ServerUrl with "/test" appended; an offline server
                    // shows the contact message and stops before anything is stored.
                    if (await _operatorService.IsOnline(_installationInfo.Key, _installationInfo.ServerUrl + "/test"))
                    {
                        var result =
                            await _dialogService.DisplayAlertAsync(Resources.MobilKredit.KonfigurationSucces, _installationInfo.Name, Resources.MobilKredit.Complete, Resources.MobilKredit.CancelLow);
                        if (!result)
                        {
                            return;
                        }

                        // Stored user data is cleared only after the user accepts the new
                        // operator.
                        _secureStorage.RemoveUserData();
                    }
                    else
                    {
                        var text = string.Format(Resources.MobilKredit.PleaseContactProvieder, _installationInfo.Name);
                        await _dialogService.DisplayAlertAsync(Resources.MobilKredit.KonfigurationUnsucces,
                            text, Resources.MobilKredit.CancelLow);
                        return;
                    }
                }
                // Both paths set the global operator, including the placeholder info.
                GlobalInfo.Operator = _installationInfo;

                if (selectedItem.Name == Resources.MobilKredit.OtherProvider && selectedItem.Key == "JiPro")
                {
                    parameters.Add(OtherProviderPageViewModel.OperatorOtherProviderParam, _installationInfo);
                    await NavigationService.NavigateAsync(nameof(Pages.OtherProviderPage), parameters);
                }
                else
                {
                    // Saved users are looked up by the tapped key, and the operator is persisted
                    // before either navigation.
                    _savedUsers = new ObservableCollection<SaveUsers>(await _secureStorage.GetSaveUsers(selectedItem.Key));
                    await _secureStorage.SetOperator(GlobalInfo.Operator);
                    if (_savedUsers.Any())
                    {
                        // The pop-up lists the saved logins; the chosen one comes back in
                        // OnNavigatedTo under PopUpSavedUser.
                        await NavigationService.CustomPopUp(_savedUsers.Select(x => x.Login).ToArray(), PopUpSavedUser, -1, Resources.MobilKredit.SelectUser, 350, 300, 30);
                    }
                    else
                    {
                        parameters.Add(nameof(Operator), _installationInfo);
                        await NavigationService.NavigateAsync(nameof(Pages.HowToLoginPage), parameters);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Returns text for InformationText. It is empty on success or on a network error, which is
        /// shown as a toast instead. It is the UnloadProviders message when the service returns
        /// null. With otherProvider true the stored operator is not read and the placeholder is
        /// always appended.
        /// </summary>
        private async Task<string> AddOtherOperator(bool otherProvider)
        {
            BeginUpdate();
            try
            {
                var data = await _viewModelTasksExecutioner
                                .ExecuteTaskWithQueue(_operatorService.GetPublicInstallationInfosAsync);
                List<Operator> operatorList = data?.ToList();
                if (operatorList == null)
                {
                    return Resources.MobilKredit.UnloadProviders;
                }
                if (!otherProvider)
                {
                    _globalInfo.Operator = await _secureStorage.GetOperator();
                }
                // Exactly one entry is appended. If the stored operator has key "A" and no listed
                // operator does, Operator("A", name) is added. If "A" is already listed or nothing
                // is stored, the placeholder is added.
                Operator newOperator = !otherProvider && _globalInfo.Operator != null && 
                                       !operatorList.Any(x=>x.Key == _globalInfo.Operator.Key) 
                    ? new Operator(_globalInfo.Operator.Key, _globalInfo.Operator.Name) 
                    : new Operator() { Name = Resources.MobilKredit.OtherProvider, Key = "JiPro" };

                operatorList.Add(newOperator);
                // A new list instance, so SetProperty sees a different reference and raises the
                // change.
                Operators = new List<Operator>(operatorList);
                return "";
            }
            catch (NetworkErrorException ex)
            {
                _toastMessageService.LongAlert(ex.Message);
                return "";
            }
            finally
            {
                EndUpdate();
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {

        }

        /// <summary>
        /// Acts only on back navigation that carries "ReturnValue". Being async void, its
        /// exceptions, including the default-case throw, are not awaited by Prism.
        /// </summary>
        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                if (parameters.ContainsKey("ReturnValue"))
                {
                    INavigationParameters param = new NavigationParameters();
                    switch (parameters["ReturnValue"] as string)
                    {
                        case PopUpNavigationPage:
                            // navigate to other page
                            if (parameters[PopUpNavigationPage] is string dictKey)
                            {
                                // The lookup throws if the key is missing from pages. Returning to
                                // ProviderListPage adds OtherProviderParam, so the reloaded list
                                // gets the placeholder.
                                if (pages[dictKey] == nameof(Pages.ProviderListPage))
                                {
                                    param.Add(OtherProviderParam, true);
                                    await NavigationService.NavigateAsync(pages[dictKey], param);
                                }
                                else
                                {
                                    await NavigationService.NavigateAsync(pages[dictKey]);
                                }
                            }
                            break;
                        case PopUpSavedUser:
                            // Any non-string selection leads to HowToLoginPage with the operator
                            // instead of LoginPage.
                            if (parameters[PopUpSavedUser] is  string login)
                            {
                                // First throws if the login is not in _savedUsers; the pop-up was
                                // filled from this same collection.
                                SaveUsers  savedUser = _savedUsers.First(x=>x.Login == login);
                                param.Add(nameof(Operator), _installationInfo);
                                param.Add("SavedUsers", savedUser);
                                await NavigationService.NavigateAsync(nameof(Pages.LoginPage), param);
                            }
                            else
                            {
                                param.Add(nameof(Operator), _installationInfo);
                                await NavigationService.NavigateAsync(nameof(Pages.HowToLoginPage), param);
                            }
                            break;
                        default:
                            // Any other ReturnValue, including a missing string, throws.
                            throw ArgumentExceptionExtension.ArgumentException(PopUpNavigationPage, PopUpSavedUser);
                    }
                }
            }
        }

        /// <summary>
        /// status is assigned in the finally, so it is shown even after the busy state ends. An
        /// exception other than NetworkErrorException leaves it empty and escapes this async void
        /// method.
        /// </summary>
        public async void Initialize(INavigationParameters parameters)
        {
            var status = "";
            BeginUpdate();
            try
            {
                if (parameters.ContainsKey(OtherProviderParam))
                {
                    status = await AddOtherOperator(true);
                }
                else
                {
                    status = await AddOtherOperator(false);
                }
            }
            finally
            {
                EndUpdate();
                InformationText = status;
            }
        }

        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }

        private async Task HamburgerAction()
        {
            // Rebuilt on every open; the localized labels are the pop-up items and are used again
            // as keys in OnNavigatedTo.
            pages = new Dictionary<string, string>
            {
                {Resources.MobilKredit.About, nameof(Pages.AboutPage)},
                {Resources.MobilKredit.LoginManage, nameof(Pages.LoginManagePage)}
            };
            await NavigationService.CustomPopUp(pages.Keys.ToArray(), PopUpNavigationPage, -1);
        }

        private async Task ItemTapped(Operator selectedOperator)
        {
            BeginUpdate();
            // The HTTP client is switched to the tapped operator's key before ClickedListView
            // calls any service with it.
            _httpClientFactory.SetHttpClientService(selectedOperator.Key);
            await ClickedListView(selectedOperator);
            EndUpdate();
        }
    }
}
