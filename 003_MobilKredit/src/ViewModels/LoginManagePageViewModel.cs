/*
 * Manages the list of saved logins for the loan app's operators, letting the user pick an
 * operator, add a login and password for it, or delete a saved entry. InitializeAsync fills
 * Operators either from a list passed in by navigation or from the operator service, then loads
 * saved users from SecureStorage. Picking an operator opens a popup, and the chosen name comes
 * back through OnNavigatedTo on back navigation. AddUser and ItemTapped each copy SaveUsers,
 * change the copy, assign a fresh list and write it back to SecureStorage.
 */
using Microsoft.Extensions.Logging;
using MobilKredit.Exceptions;
using MobilKredit.Extensions;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace MobilKredit.ViewModels
{
    public class LoginManagePageViewModel : ViewModelBase, INavigationAware, IInitializeAsync
    {
        /// <summary>
        /// Used both as the popup key passed to CustomPopUp and as the ReturnValue expected in
        /// OnNavigatedTo, so the two must stay equal.
        /// </summary>
        private const string PopUpSelectOperator = nameof(PopUpSelectOperator);

        private IPageDialogService _dialogService;

        private readonly IGlobalInformation _globalInfo;
        private SecureStorage _secureStorage;
        private readonly IToastMessageService _toastMessageService;
        private OperatorService _operatorService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;

        public class NavigationParameterKeys
        {
            /// <summary>
            /// Its value is "Operators", the same key InitializeAsync reads from its parameters.
            /// </summary>
            public const string Operators = nameof(Operators);
        }

        public LoginManagePageViewModel(
            ILogger<LoginManagePageViewModel> logger,
            IGlobalInformation globalInfo,
            SecureStorage secureStorage,
            IToastMessageService toastMessageService,
            IPageDialogService dialogService,
            OperatorService operatorService,
            INavigationService navigationService,
            ViewModelTasksExecutioner viewModelTasksExecutioner) : base(navigationService)
        {
            _operatorService = operatorService;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _dialogService = dialogService;
            _globalInfo = globalInfo;
            _secureStorage = secureStorage;
            _toastMessageService = toastMessageService;

            // The navigation service is captured here rather than kept in a field; SelectOperator
            // receives it as an argument.
            SelectOperatorCommand = new DelegateCommand(async () => await SelectOperator(navigationService));
            AddUserCommand = new DelegateCommand(async () => await AddUser());
            ItemTappedCommand = new DelegateCommand<SaveUsers>(async (selectedItem) => await ItemTapped(selectedItem));
        }

        private ObservableCollection<Operator> _operators = new ObservableCollection<Operator>();

        public DelegateCommand SelectOperatorCommand { get; }
        public DelegateCommand AddUserCommand { get; }
        public DelegateCommand<SaveUsers> ItemTappedCommand { get; }

        public ObservableCollection<Operator> Operators { get => _operators; set => SetProperty(ref _operators, value); }
        /// <summary>
        /// The setter turns OtherProviderEnable on only when the chosen operator's key is "JiPro",
        /// the key given to the other-provider entry in this class.
        /// </summary>
        public Operator SelectedOperator { get => _selectedOperator; set { SetProperty(ref _selectedOperator, value); if (_selectedOperator.Key == "JiPro") { OtherProviderEnable = true; } else { OtherProviderEnable = false; } } }
        public int SelectedIndexOperator { get => _selectedIndexOperator; set => SetProperty(ref _selectedIndexOperator, value); }
        public List<SaveUsers> SaveUsers { get => _users; set => SetProperty(ref _users, value); }
        public string Login { get => _login; set => SetProperty(ref _login, value); }
        public string Password { get => _password; set => SetProperty(ref _password, value); }
        public string OtherProvider { get => _otherProvider; set => SetProperty(ref _otherProvider, value); }
        public bool OtherProviderEnable { get => _otherProviderEnable; set => SetProperty(ref _otherProviderEnable, value); }
        public bool IsLoadingOperators { get => _isLoadingOperators; set => SetProperty(ref _isLoadingOperators, value); }

        private Operator _selectedOperator;
        private int _selectedIndexOperator;
        private List<SaveUsers> _users;
        private string _login;
        private string _password;
        private string _otherProvider;
        private bool _isLoadingOperators;
        private bool _otherProviderEnable;

        #region INavigationAware
        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Only back navigation carrying a ReturnValue is handled; forward navigation and returns
        /// without a value are ignored.
        /// </summary>
        public void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() != NavigationMode.Back)
            {
                return;
            }

            if (!parameters.ContainsKey("ReturnValue"))
            {
                return;
            }

            switch (parameters["ReturnValue"])
            {
                case PopUpSelectOperator:
                    // The other-provider name gets a new Operator with key "JiPro". Any other name
                    // must match an entry in Operators, because First requires a match.
                    if (parameters[PopUpSelectOperator] is string nameofOperator)
                    {
                        if (nameofOperator == MobilKredit.Resources.MobilKredit.OtherProvider)
                        {
                            SelectedOperator = new Operator("JiPro", MobilKredit.Resources.MobilKredit.OtherProvider);
                            OtherProviderEnable = true;
                        }
                        else
                        {
                            SelectedOperator = Operators.First(x => x.Name == nameofOperator);
                            OtherProviderEnable = false;
                        }
                    }
                    break;

                default:
                    // Any ReturnValue other than the operator popup's key is rejected with an
                    // exception.
                    throw ArgumentExceptionExtension.ArgumentException(new[] { PopUpSelectOperator });
            }
        }

        #endregion INavigationAware

        public async Task InitializeAsync(INavigationParameters parameters)
        {
            // A fresh collection is assigned so that a repeated initialization does not append to
            // operators from an earlier run.
            Operators = new ObservableCollection<Operator>();

            IsLoadingOperators = true;

            // BeginUpdate is paired with EndUpdate in the finally block, so every exit, including
            // the early return, closes the update.
            BeginUpdate();

            try
            {
                // When the caller already supplies operators, no service call is made and the
                // first one, if any, is selected.
                if (parameters["Operators"] is List<Operator> operators)
                {
                    operators.ForEach(x => Operators.Add(x));

                    if (operators.Any())
                    {
                        SelectedOperator = Operators.ElementAt(0);
                    }

                    SaveUsers = (await _secureStorage.GetSaveUsers(null)).ToList();
                }
                else
                {
                    // This placeholder has a null key and is not added to Operators. AddUser
                    // rejects it until a real operator is chosen.
                    SelectedOperator = new Operator(null, MobilKredit.Resources.MobilKredit.Provider);

                    var allOperators = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(_operatorService.GetPublicInstallationInfosAsync);

                    // When no operators are returned, the saved-user list is set to empty and the
                    // method leaves. The finally block still clears the loading flag.
                    if (allOperators is null)
                    {
                        SaveUsers = new List<SaveUsers>();
                        return;
                    }

                    List<Operator> operatorList = new List<Operator>(allOperators);

                    // The other-provider entry is appended last, after the operators returned by
                    // the service.
                    Operator newOperator = new Operator()
                    {
                        Name = MobilKredit.Resources.MobilKredit.OtherProvider,
                        Key = "JiPro"
                    };

                    operatorList.Add(newOperator);

                    operatorList.ForEach(x => Operators.Add(x));

                    SaveUsers = (await _secureStorage.GetSaveUsers(null)).ToList();
                }
            }
            catch (NetworkErrorException ex)
            {
                // Network failures are reported as a toast rather than thrown to the caller.
                _toastMessageService.LongAlert(ex.Message);
            }
            finally
            {
                IsLoadingOperators = false;

                EndUpdate();
            }
        }

        protected override void DestroyInt()
        {
            base.DestroyInt();

            // The executioner is disposed after the base cleanup, when the view model is
            // destroyed.
            _viewModelTasksExecutioner.Dispose();
        }

        private async Task SelectOperator(INavigationService navigationService)
        {
            var namesOfOperators = Operators.Select(x => x.Name).ToArray();

            // Only names are passed to the popup. OnNavigatedTo maps the chosen name back to an
            // Operator.
            await navigationService.CustomPopUp(namesOfOperators, PopUpSelectOperator);
        }

        private async Task AddUser()
        {
            // A missing operator or a null key, such as the placeholder set in InitializeAsync,
            // stops the add before any validation of the credentials.
            if (SelectedOperator?.Key == null)
            {
                await _dialogService.DisplayAlertAsync(MobilKredit.Resources.MobilKredit.Information, MobilKredit.Resources.MobilKredit.BadOtherOperator, MobilKredit.Resources.MobilKredit.CancelLow);
                return;
            }

            if (string.IsNullOrEmpty(Login) || string.IsNullOrEmpty(Password))
            {
                await _dialogService.DisplayAlertAsync(MobilKredit.Resources.MobilKredit.Information, MobilKredit.Resources.MobilKredit.LoginMessage, MobilKredit.Resources.MobilKredit.CancelLow);
                return;
            }

            BeginUpdate();

            try
            {
                var data = new List<SaveUsers>(SaveUsers);
                InstallationInfo infoOperator = null;

                // For the other-provider entry, the installation info is looked up from the text
                // in OtherProvider. A null result ends the add without saving.
                if (SelectedOperator.Key == "JiPro")
                {
                    infoOperator = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(OtherProvider, _operatorService.GetInstallationInfoAsync);

                    if (infoOperator is null)
                    {
                        return;
                    }
                }

                // For ordinary operators, the installation info is built from the selected
                // operator's key and name.
                if (infoOperator == null)
                {
                    infoOperator = new InstallationInfo()
                    {
                        Key = SelectedOperator.Key,
                        Name = SelectedOperator.Name,
                    };
                }

                // A login counts as a duplicate when both the login and the provider key match,
                // ignoring case under the current culture. For example, a stored "Anna" with key
                // "abc" blocks adding "anna" with key "ABC". The same login under a different key
                // is allowed.
                bool alreadyExist = data.Any(x => string.Equals(x.Login, Login,
                    StringComparison.CurrentCultureIgnoreCase) &&
                    string.Equals(x.ProviderKey, infoOperator.Key,
                    StringComparison.CurrentCultureIgnoreCase));

                if (alreadyExist)
                {
                    await _dialogService.DisplayAlertAsync(MobilKredit.Resources.MobilKredit.Information, MobilKredit.Resources.MobilKredit.SameUser, MobilKredit.Resources.MobilKredit.CancelLow);
                    return;
                }

                var user = new SaveUsers
                {
                    Login = Login,
                    Password = Password,
                    ProviderName = infoOperator == null ? SelectedOperator.Name : infoOperator.Name,
                    ProviderKey = infoOperator == null ? SelectedOperator.Key : infoOperator.Key,
                };

                data.Add(user);

                // A new list instance is assigned so that SetProperty sees a changed reference and
                // raises a change notification. Adding to the existing list would not do that.
                SaveUsers = new List<SaveUsers>(data);

                // The fields are cleared only after a successful add, so the inputs stay filled
                // when validation or the duplicate check fails.
                Login = Password = "";
                // The whole list is written back, replacing what SecureStorage held before.
                _secureStorage.SaveUsers(SaveUsers);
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

        private async Task ItemTapped(SaveUsers selectedItem)
        {
            // The saved entry is deleted only when the user confirms with Ok, since
            // DisplayAlertAsync returns true for the accept button.
            var result = await _dialogService.DisplayAlertAsync(MobilKredit.Resources.MobilKredit.User + ": " + selectedItem.Login,
                                MobilKredit.Resources.MobilKredit.DeleteUser,
                                MobilKredit.Resources.MobilKredit.Ok,
                                MobilKredit.Resources.MobilKredit.CancelLow);
            if (result == true)
            {
                var data = new List<SaveUsers>(SaveUsers);
                // Remove deletes the first element equal to the tapped item. The result is then
                // reassigned as a new list and persisted, as in AddUser.
                data.Remove(selectedItem);

                SaveUsers = new List<SaveUsers>(data);

                _secureStorage.SaveUsers(SaveUsers);
            }
        }
    }
}
