/*
 * Resolves the operator chosen on this page into installation info and asks the user to confirm
 * it. On confirmation it stores the info and opens the how-to-login page. The command runs
 * NextToHowToLogin, which calls SearchOperatorAsync. That method fetches the info through the
 * shared task executioner and shows network failures as a toast. If the user accepts, the result
 * becomes the global operator, is written to secure storage and is passed on under
 * OperatorOtherProviderParam. AutomaticLogin is true only while this sequence runs.
 */
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Threading.Tasks;

namespace MobilKredit.ViewModels
{
    public class OtherProviderPageViewModel : ViewModelBase, IInitialize
    {
        /// <summary>
        /// Navigation key under which the confirmed installation info is sent to HowToLoginPage;
        /// ProviderListPageViewModel also uses it when navigating to this page.
        /// </summary>
        public const string OperatorOtherProviderParam = "Operator";

        private readonly IPageDialogService _dialogService;
        private OperatorService _operatorService;
        private IGlobalInformation _globalInfo;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private bool _automaticLogin;
        private readonly SecureStorage _secureStorage;
        private readonly IToastMessageService _toastMessageService;

        public OtherProviderPageViewModel(OperatorService operatorService,
                                          IPageDialogService dialogService,
                                          SecureStorage secureStorage,
                                          IToastMessageService toastMessageService,
                                          INavigationService navigationService,
                                          IGlobalInformation globalInfo,
                                          ViewModelTasksExecutioner viewModelTasksExecutioner) : base(navigationService)
        {
            _secureStorage = secureStorage;
            _toastMessageService = toastMessageService;

            _dialogService = dialogService;

            _operatorService = operatorService;
            _globalInfo = globalInfo;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            // Starts with an empty operator, so SelectedOperator is not null before the user picks
            // one; the setter refuses null afterwards.
            SelectedOperator = new Operator();

            NextToHowToLoginCommand = new DelegateCommand(async () => await NextToHowToLogin());
        }

        /// <summary>
        /// Returns null in three cases: no operator, a NetworkErrorException, or the user declining
        /// the dialog. Only an accepted result clears stored user data.
        /// </summary>
        public async Task<InstallationInfo> SearchOperatorAsync(Operator selectedOperator)
        {
            if (selectedOperator != null)
            {
                // The busy state covers only the fetch; the finally ends it even when the network
                // call throws, and the confirmation dialog comes after it.
                BeginUpdate();
                InstallationInfo infoOperator;
                try
                {
                    infoOperator = await _viewModelTasksExecutioner.ExecuteTaskWithQueue<string, InstallationInfo>(selectedOperator.Key, _operatorService.GetInstallationInfoAsync);
                }
                catch (NetworkErrorException ex)
                {
                    _toastMessageService.LongAlert(ex.Message);
                    return null;
                }
                finally
                {
                    EndUpdate();
                }

                // The dialog returns true only when the Complete button is pressed; Cancel ends
                // the search with null.
                var result = await _dialogService.DisplayAlertAsync(Resources.MobilKredit.KonfigurationSucces, infoOperator.Name, Resources.MobilKredit.Complete, Resources.MobilKredit.CancelLow);

                if (!result)
                    return null;

                // Stored user data is removed only after confirmation, so a declined switch keeps
                // it.
                _secureStorage.RemoveUserData();
                return infoOperator;
            }
            return null;
        }

        public DelegateCommand NextToHowToLoginCommand { get; }
        /// <summary>
        /// Holds the value behind SelectedOperator; setting it directly skips the null check and
        /// raises no change notification.
        /// </summary>
        public Operator _selectedOperator { get; set; }

        public Operator SelectedOperator
        {
            get => _selectedOperator;
            set
            {
                // Null is dropped and the previous operator kept; assigning the current instance
                // again raises no notification.
                if (value == null) return;
                if (value == _selectedOperator) return;
                _selectedOperator = value;
                RaisePropertyChanged(nameof(SelectedOperator));
            }
        }

        public bool AutomaticLogin
        {
            get => this._automaticLogin;
            set => this.SetProperty(ref this._automaticLogin, value);
        }

        /// <summary>
        /// Resets the flag on every initialization, whatever the parameters contain.
        /// </summary>
        public void Initialize(INavigationParameters parameters)
        {
            AutomaticLogin = false;
        }

        private async Task NextToHowToLogin()
        {
            // Raised before the lookup and lowered in the finally, so it also drops when lookup,
            // storage or navigation throws.
            AutomaticLogin = true;
            try
            {
                var installationInfo = await SearchOperatorAsync(SelectedOperator);
                if (installationInfo != null)
                {
                    _globalInfo.Operator = installationInfo;
                    // The global info and secure storage hold the same operator before navigation
                    // starts.
                    await _secureStorage.SetOperator(_globalInfo.Operator);

                    INavigationParameters param = new NavigationParameters()
                    {
                       { OperatorOtherProviderParam, _globalInfo.Operator}
                    };
                    await NavigationService.NavigateAsync(nameof(Pages.HowToLoginPage), param);
                }
            }
            finally
            {
                AutomaticLogin = false;
            }
        }
    }
}
