/*
 * Drives a tab page that shows the meal menu for one day at one canteen. When the tab becomes
 * active it reloads the account balance and then the menu. When the tab becomes inactive it calls
 * TerminateOldLoading on the executioner's queue service. SetMenu checks the day against
 * GlobalInfo.Dates, shows a status text for days that can't be ordered, resolves a canteen from
 * storage, from a single server result or from a popup, then fetches the items and groups them by
 * the last chosen meal kind. Canteen and meal-kind popups hand their choice back later as a back
 * navigation handled in OnNavigatedTo. Network errors put the exception message in InformationText
 * and show the retry button.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MobilKredit.Models;
using MobilKredit.Services;
using MobilKredit.Extensions;
using MobilKredit.Exceptions;
using MobilKredit.Symenex.Models;
using MobilKredit.Resources;
using Prism;
using Prism.Commands;
using Prism.Common;
using Prism.Navigation;
using MenuItem = MobilKredit.Models.MenuItem;

namespace MobilKredit.ViewModels
{
    public class MenuPageViewModel : ViewModelBase, IActiveAware, IInitializeAsync, INavigationAware
    {
        /// <summary>
        /// Raised through RaiseIsActiveChanged each time IsActive changes value; the constructor
        /// subscribes TabbedPage_IsActiveChanged to it.
        /// </summary>
        public event EventHandler IsActiveChanged;

        #region Commands

        public DelegateCommand SelectUserCommand { get; set; }

        public DelegateCommand FilterByMealKindCommand { get; }
        public DelegateCommand RefreshCommand { get; }
        public DelegateCommand OpenSettingsCommand { get; }

        public DelegateCommand ChangeCanteenCommand { get; }
        public DelegateCommand PrevMenuCommand { get; }
        public DelegateCommand NextMenuCommand { get; }
        public DelegateCommand<MenuItem> ItemTappedCommand { get; set; }

        public DelegateCommand<DateTime?> SelectNewDateTimeCommand { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// These two keys serve both as popup identifiers and as the "ReturnValue" values that
        /// OnNavigatedTo switches on, so they must match what CustomPopUp sends back.
        /// </summary>
        private const string PopUpKind = "PopUpKind";
        private const string PopUpProvider = "PopUpProvider";

        

        private MenuService _menuService;

        public MenuService MenuService
        {
            get => _menuService;
            set => SetProperty(ref _menuService, value);
        }

        private SmsMessagesService _smsMessagesService;

        public SmsMessagesService SmsMessagesService
        {
            get => _smsMessagesService;
            set => SetProperty(ref _smsMessagesService, value);
        }

        /// <summary>
        /// Not set through SetProperty, so PropertyChanged fires on every assignment, even when the
        /// value is unchanged; RefreshAsync sets it true at the start and false in its finally
        /// block.
        /// </summary>
        private bool _isRefreshing;

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged();
            }
        }

        private IGlobalInformation _globalInfo;

        public IGlobalInformation GlobalInfo
        {
            get => _globalInfo;
            set => SetProperty(ref _globalInfo, value);
        }

        private DateTime _menuDate;

        public DateTime MenuDate
        {
            get => _menuDate;
            set => SetProperty(ref _menuDate, value);
        }

        private bool _isActive;

        /// <summary>
        /// SetProperty calls RaiseIsActiveChanged only when the value differs, so assigning the
        /// current value again triggers no refresh.
        /// </summary>
        public bool IsActive
        {
            get => _isActive;
            set => SetProperty(ref _isActive, value, RaiseIsActiveChanged);
        }

        /// <summary>
        /// Read by SetMealKind to decide whether to offer the meal-kind popup after a day is
        /// loaded; every day change and reload sets it back to true first.
        /// </summary>
        private bool _useFilteredByMealKind = true;

        private OperatorService _operatorService;

        private System.Collections.ObjectModel.ObservableCollection<MenuListView> _menuItems;

        public System.Collections.ObjectModel.ObservableCollection<MenuListView> MenuItems
        {
            get => _menuItems;
            private set => SetProperty(ref _menuItems, value);
        }

        /// <summary>
        /// Raw items of the last loaded day, each carrying the system menu settings; regrouped in
        /// place when a meal kind is picked, and replaced by an empty list at the start of every
        /// SetMenu.
        /// </summary>
        private System.Collections.Generic.IList<MenuItem> _menu;

        /// <summary>
        /// Last fetched canteen list; the canteen popup returns only a description, which
        /// OnNavigatedTo maps back to a Canteen through this list.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Canteen> _canteens;

        /// <summary>
        /// Guard against FilterByMealKind running twice; while it is true a second call returns
        /// false at once.
        /// </summary>
        private bool _isChooseTabIcon;

        /// <summary>
        /// Meal kind passed to CreateMenuGroup; stays null until the user picks one, and then keeps
        /// applying to later days and reloads.
        /// </summary>
        private string _lastKindMealSelected;

        private readonly ILogger<MenuPageViewModel> _logger;

        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private readonly ShowSessionExpiredService _showSessionExpiredService;

        /// <summary>
        /// True after a NetworkErrorException; set false when the message is a state of the day or
        /// of the canteen, where retrying would not change the result.
        /// </summary>
        private bool _isRetryButtonVisible;

        public bool IsRetryButtonVisible
        {
            get => _isRetryButtonVisible;
            set => SetProperty(ref _isRetryButtonVisible, value);
        }

        #endregion

        /// <summary>
        /// Commands that must not run during an update (refresh, item tap, meal-kind filter) check
        /// IsBusy in CanExecute; ChangeCanExecuteCommands re-evaluates them.
        /// </summary>
        public MenuPageViewModel(OperatorService operatorService, INavigationService navigationService,
            IGlobalInformation globalInfo, SecureStorage secureStorage, MenuService menuService,
            ILogger<MenuPageViewModel> loggerFacade, SmsMessagesService smsMessagesService,
            ViewModelTasksExecutioner viewModelTasksExecutioner, ShowSessionExpiredService showSessionExpiredService) :
            base(navigationService)
        {
            SmsMessagesService = smsMessagesService;

            MenuItems = new System.Collections.ObjectModel.ObservableCollection<MenuListView>();

            _logger = loggerFacade;

            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _showSessionExpiredService = showSessionExpiredService;

            _secureStorage = secureStorage;

            GlobalInfo = globalInfo;

            _operatorService = operatorService;
            MenuService = menuService;
            // Carries the time of day; SetMenu compares only day, month and year, so the time does
            // not affect which entry in GlobalInfo.Dates matches.
            MenuDate = DateTime.Now;

            _useFilteredByMealKind = true;

            ChangeCanteenCommand = new DelegateCommand(async () => await ChangeCanteenAsync());

            RefreshCommand = new DelegateCommand(async () => await RefreshAsync(), () => !IsBusy);

            OpenSettingsCommand = new DelegateCommand(async () => await OpenSettingsAsync());

            PrevMenuCommand = new DelegateCommand(async () => await PrevMenuAsync());

            NextMenuCommand = new DelegateCommand(async () => await NextMenuAsync());

            ItemTappedCommand = new DelegateCommand<MenuItem>(
                async selectedItem => await ItemTappedAsync(selectedItem),
                _ => !IsBusy);

            SelectUserCommand = new DelegateCommand(async () => await SelectUserAsync());

            FilterByMealKindCommand = new DelegateCommand(async () =>
            {
                await FilterByMealKind();
            }, () => !IsBusy);

            // CanExecute rejects a null date and any date picked while this tab is inactive, so
            // SelectNewDateTimeAsync can read Value directly.
            SelectNewDateTimeCommand = new DelegateCommand<DateTime?>(async newDateTime => await SelectNewDateTimeAsync(newDateTime), 
                newDateTime =>
                {
                    if (!IsActive) return false;
                    if (!newDateTime.HasValue) return false;
                    return true;
                });

            // Subscribed last, after every field the handler reads has been set.
            IsActiveChanged += TabbedPage_IsActiveChanged;
        }

        private SecureStorage _secureStorage;

        protected virtual void RaiseIsActiveChanged()
        {
            IsActiveChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// On activation this reloads the balance and the menu through RefreshAsync; on
        /// deactivation it terminates old loading in the executioner's queue. Only
        /// NetworkErrorException is handled here, by showing its message and the retry button.
        /// </summary>
        private async void TabbedPage_IsActiveChanged(object sender, EventArgs e)
        {
            BeginUpdate();
            try
            {
                if (IsActive)
                {
                    await RefreshAsync();
                }
                else
                {
                    await _viewModelTasksExecutioner.ViewModelsCancellationTokensQueueService
                        .TerminateOldLoading();
                }
            }
            catch (NetworkErrorException ex)
            {
                InformationText = ex.Message;
                IsRetryButtonVisible = true;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Clears the existing collection in place and raises MenuItems explicitly, so bindings see
        /// the change while the instance stays the same; it creates a new collection only when none
        /// exists.
        /// </summary>
        private void ClearMenuItems()
        {
            if (MenuItems == null)
            {
                MenuItems = new System.Collections.ObjectModel.ObservableCollection<MenuListView>();
            }
            else
            {
                MenuItems.Clear();
                RaisePropertyChanged(nameof(MenuItems));
            }
        }

        /// <summary>
        /// Returns true only when the meal-kind popup was opened; false when a call is already
        /// running, no menu is loaded, or MenuService returns null. The user's choice is not
        /// returned here but arrives in OnNavigatedTo under PopUpKind.
        /// </summary>
        private async Task<bool> FilterByMealKind()
        {
            if (_isChooseTabIcon)
                return false;
            BeginUpdate();
            try
            {
                // Set inside the try so the finally block clears it on every early return as well.
                _isChooseTabIcon = true;
                if (_menu == null)
                    return false;
                var kindMeal = MenuService.GetMealKindDescription(_menu.ToList());
                if (kindMeal == null)
                    return false;
                // Puts the "all kinds" option first, e.g. kinds [A, B] become [All, A, B]; an
                // empty list gets no extra entry and is shown as it is.
                if (kindMeal.Count > 0)
                    kindMeal.Insert(0, MobilKredit.Resources.MobilKredit.AllKindMeal);
                await NavigationService.CustomPopUp(kindMeal.ToArray(), PopUpKind, -1,
                    MobilKredit.Resources.MobilKredit.SelectOption, 350, 300, 30);
                return true;
            }
            finally
            {
                EndUpdate();
                _isChooseTabIcon = false;
            }
        }

        /// <summary>
        /// MenuInfoPage receives the tapped item together with the current date and canteen, under
        /// the keys "MenuItem", "DateParam" and "CanteenParam".
        /// </summary>
        private async Task OpenMenuInfo(MenuItem selectedItemMenu)
        {
            var parameters = new NavigationParameters
            {
                {"MenuItem", selectedItemMenu},
                {"DateParam", MenuDate},
                //Param canteen
                {"CanteenParam", MenuService.Canteen},
            };

            await NavigationService.NavigateAsync("MenuInfoPage", parameters);
        }

        /// <summary>
        /// Order of checks: the day must exist in GlobalInfo.Dates, its state must be Allow, a
        /// canteen must be resolved, and only then is the server asked for items. Any early exit
        /// leaves an empty list.
        /// </summary>
        private async Task SetMenu(DateTime date, CancellationToken token)
        {
            BeginUpdate();

            _logger.LogInformation("MenuPageViewModel - SetMenu()");

            try
            {

                // Both lists are reset first, so every early return below leaves the page empty
                // rather than showing the previous day.
                MenuItems = new System.Collections.ObjectModel.ObservableCollection<MenuListView>();
                _menu = new System.Collections.Generic.List<MenuItem>();

                // Matches by calendar day only; a day absent from Dates returns without changing
                // InformationText.
                if (GlobalInfo.Dates != null &&
                    !GlobalInfo.Dates.Any(x => 
                        x.Date.Day == date.Day && 
                        x.Date.Month == date.Month && 
                        x.Date.Year == date.Year))
                {
                    MenuItems = new System.Collections.ObjectModel.ObservableCollection<MenuListView>();
                    return;
                }

                if (GlobalInfo.Dates != null &&
                         GlobalInfo.Dates.Any(x => 
                             x.Date.Day == date.Day && 
                             x.Date.Month == date.Month && 
                             x.Date.Year == date.Year))
                {
                    // First cannot fail here, because the Any above has just matched the same day.
                    var dateOrdering = GlobalInfo.Dates.First(
                        x => x.Date.Day == date.Day && 
                             x.Date.Month == date.Month && 
                             x.Date.Year == date.Year);
                    // Each state other than Allow gets its own message; a state outside the four
                    // handled cases throws ArgumentOutOfRangeException, which the
                    // NetworkErrorException handler below does not catch.
                    if (dateOrdering.Stav != (short)StateOrderingDate.Allow)
                    {
                        MenuItems = new System.Collections.ObjectModel.ObservableCollection<MenuListView>();
                        switch (dateOrdering.Stav)
                        {
                            case (short)StateOrderingDate.NotConfirmedNotCeller:
                                InformationText = MobilKredit.Resources.MobilKredit.NoEvidentList;
                                break;
                            case (short)StateOrderingDate.NotConfirmedButCeller:
                                InformationText = MobilKredit.Resources.MobilKredit.NoValidateCardYet;
                                break;
                            case (short)StateOrderingDate.NotAllowNotFoundMenu:
                                InformationText = MobilKredit.Resources.MobilKredit.NotFoundMenu;
                                break;
                            case (short)StateOrderingDate.NotAllow:
                                InformationText = MobilKredit.Resources.MobilKredit.NoAccessToThisDate;
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }

                        IsRetryButtonVisible = false;
                        return;
                    }
                }

                // With Dates null nothing is loaded at all and the list stays empty.
                if (GlobalInfo.Dates != null)
                {
                    await LoadCanteensAsync(date, token);
                    // The canteen can still be null after LoadCanteensAsync when a choice popup
                    // was opened; that choice later reaches OnNavigatedTo, which calls SetMenu
                    // again.
                    if (MenuService.Canteen == null)
                    {
                        MenuItems = new System.Collections.ObjectModel.ObservableCollection<MenuListView>();
                        InformationText = MobilKredit.Resources.MobilKredit.CanteenIsNotSelected;
                        IsRetryButtonVisible = false;
                    }
                    else
                    {
                        var dataFromServer = await _operatorService.GetMenuAsync(date, MenuService.Canteen.IdCanteen, token);
                        if (dataFromServer != null)
                        {
                            // The ObservableCollection constructor enumerates the Select at once,
                            // so every item gets its MenuSetting before it is grouped.
                            _menu = new System.Collections.ObjectModel.ObservableCollection<MenuItem>(dataFromServer.Select(x =>
                            {
                                x.MenuSetting = GlobalInfo.SystemSettings.MenuSettings;
                                return x;
                            }));
                            MenuItems = MenuService.CreateMenuGroup(_menu.ToList(), _lastKindMealSelected);
                            // An empty grouping result, for example when the remembered meal kind
                            // matches nothing on this day, shows the NoItems text.
                            if (!MenuItems.Any())
                            {
                                InformationText = MobilKredit.Resources.MobilKredit.NoItems;
                                IsRetryButtonVisible = false;
                            }
                        }
                    }
                }
            }
            catch (NetworkErrorException ex)
            {
                InformationText = ex.Message;
                IsRetryButtonVisible = true;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Acts only when no canteen is set. It tries storage first, then the server: exactly one
        /// canteen is taken directly, while zero or several open the choice popup. A session error
        /// shows the expired dialog and leaves the canteen null.
        /// </summary>
        private async Task LoadCanteensAsync(DateTime dateTime, CancellationToken token)
        {
            BeginUpdate();
            try
            {
                if (MenuService.Canteen == null)
                {
                    try
                    {
                        var storageCanteen = await _secureStorage.GetSelectedCanteenAsync(GlobalInfo.GetKeyToStoreCanteen());
                        if (storageCanteen == null)
                        {
                            // Kept in _canteens so the description picked in the popup can be
                            // turned back into a Canteen in OnNavigatedTo.
                            _canteens = await _operatorService.GetCanteensAsync(dateTime, token);
                            if (_canteens.Count() == 1)
                            {
                                MenuService.Canteen = _canteens.First();
                            }
                            else
                            {
                                var data = _canteens.Select(s => s.CanteenDescription).ToArray();
                                await NavigationService.CustomPopUp(data, PopUpProvider,
                                    -1, MobilKredit.Resources.MobilKredit.ChangeCanteen, 350, 300, 30);
                            }
                        }
                        else
                        {
                            MenuService.Canteen = storageCanteen;
                        }
                    }
                    catch (SessionUserNotLoggedInException e)
                    {
                        await _showSessionExpiredService.ShowSessionExpiredDialog(e);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Only restores the stored canteen, and only for a user with a DefaultIdCanteen; the menu
        /// itself is loaded later, when the tab is activated.
        /// </summary>
        public async Task InitializeAsync(INavigationParameters parameters)
        {
            BeginUpdate();
            try
            {
                try
                {
                    if (GlobalInfo.User != null && GlobalInfo.User.DefaultIdCanteen != null)
                    {
                        var storageCanteen = await _secureStorage.GetSelectedCanteenAsync(GlobalInfo.GetKeyToStoreCanteen());
                        if (storageCanteen != null)
                        {
                            MenuService.Canteen = storageCanteen;
                        }
                    }
                }
                catch (SessionUserNotLoggedInException e)
                {
                    await _showSessionExpiredService.ShowSessionExpiredDialog(e);
                }
                catch (NetworkErrorException ex)
                {
                    InformationText = ex.Message;
                    IsRetryButtonVisible = true;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
            
        }

        public async void OnNavigatedTo(INavigationParameters parameters)
        {
                // Popup results arrive as back navigations carrying "ReturnValue". A back arrival
                // without one (from an order's page) loads the balance and the menu again; any
                // other arrival at this page is ignored.
                if (parameters.GetNavigationMode() != NavigationMode.Back)
                    return;

                if (!parameters.ContainsKey("ReturnValue"))
                {
                    await RefreshAsync();
                    return;
                }
                BeginUpdate();
                try
                {
                    
                    // ReturnValue names the popup that answered, and the chosen text sits under
                    // that same key.
                    switch (parameters["ReturnValue"].ToString())
                    {
                        case PopUpProvider:
                            var newCanteen = parameters[PopUpProvider] as string;
                            // With no choice, the menu is reloaded for the current canteen if one
                            // is set; otherwise nothing happens.
                            if (newCanteen == null)
                            {
                                if (MenuService.Canteen != null)
                                {
                                    _useFilteredByMealKind = true;
                                    await _viewModelTasksExecutioner.ExecuteTaskWithQueue(token => SetMenu(MenuDate, token));
                                }
                                break;
                            }
                            // Matched by description equality; the first match wins, and a
                            // description not in the list gives a null canteen.
                            MenuService.Canteen = _canteens.FirstOrDefault(x => x.CanteenDescription == newCanteen);
                            try
                            {
                                // Stored under the key from GetKeyToStoreCanteen, which
                                // InitializeAsync and LoadCanteensAsync read back.
                                await _secureStorage.SetSelectedCanteenAsync(GlobalInfo.GetKeyToStoreCanteen(),
                                    MenuService.Canteen);
                            }
                            catch (SessionUserNotLoggedInException e)
                            {
                                await _showSessionExpiredService.ShowSessionExpiredDialog(e);
                            }
                            _useFilteredByMealKind = true;
                            await _viewModelTasksExecutioner.ExecuteTaskWithQueue(token => SetMenu(MenuDate, token));
                            break;
                        case PopUpKind:
                            var kindMeal = parameters[PopUpKind] as string;
                            if (kindMeal == null)
                                break;
                            // Regroups the already loaded items locally without a server call, and
                            // remembers the kind for later loads.
                            _lastKindMealSelected = kindMeal;
                            MenuItems = MenuService.CreateMenuGroup(_menu.ToList(), _lastKindMealSelected);
                            break;
                        default:
                            // A ReturnValue naming neither popup throws an argument exception,
                            // which is not caught here.
                            throw ArgumentExceptionExtension.ArgumentException(new[] { PopUpKind, PopUpProvider });
                    }
                }
                catch (NetworkErrorException ex)
                {
                    InformationText = ex.Message;
                    IsRetryButtonVisible = true;
                }
                finally
                {
                    EndUpdate();
                }
        }

        /// <summary>
        /// The executioner is disposed only after the base teardown has run.
        /// </summary>
        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }

        /// <summary>
        /// Refresh, item tap and meal-kind filter depend on IsBusy, and date selection depends on
        /// IsActive, so all commands are re-evaluated whenever the busy state changes.
        /// </summary>
        protected override void ChangeCanExecuteCommands()
        {
            base.ChangeCanExecuteCommands();
            ItemTappedCommand.RaiseCanExecuteChanged();
            RefreshCommand.RaiseCanExecuteChanged();
            SelectUserCommand.RaiseCanExecuteChanged();
            ChangeCanteenCommand.RaiseCanExecuteChanged();
            FilterByMealKindCommand.RaiseCanExecuteChanged();
            NextMenuCommand.RaiseCanExecuteChanged();
            PrevMenuCommand.RaiseCanExecuteChanged();
            SelectNewDateTimeCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Called only through SelectNewDateTimeCommand, whose CanExecute has already ruled out
        /// null.
        /// </summary>
        private async Task SelectNewDateTimeAsync(DateTime? newDateTime)
        {
            BeginUpdate();
            try
            {
                MenuDate = newDateTime.Value;
                _useFilteredByMealKind = true;
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(token => SetMenu(MenuDate, token));
            }
            catch (NetworkErrorException ex)
            {
                InformationText = ex.Message;
                IsRetryButtonVisible = true;
            }
            finally
            {
                EndUpdate();
            }
        }

        private async Task SelectUserAsync()
        {
            BeginUpdate();
            await NavigationService.NavigateAsync("UserInfoPage");
            EndUpdate();
        }

        private async Task ItemTappedAsync(MenuItem selectedItem)
        {
            BeginUpdate();
            await OpenMenuInfo(selectedItem);
            EndUpdate();
        }

        /// <summary>
        /// Skips the step when MenuDate equals DateTime.MaxValue; otherwise it moves one day ahead
        /// and loads through SetMealKind, which may offer the meal-kind popup.
        /// </summary>
        private async Task NextMenuAsync()
        {
            BeginUpdate();
            if (MenuDate != DateTime.MaxValue)
            {
                _useFilteredByMealKind = true;
                MenuDate = MenuDate.AddDays(1.0);
                await SetMealKind();
            }
            EndUpdate();
        }

        /// <summary>
        /// Can load twice: with MenuDate today at 10:00, the step gives yesterday 10:00, which is
        /// before today, so MenuDate is reset to today at midnight and loaded again. The page never
        /// stays on a past day.
        /// </summary>
        private async Task PrevMenuAsync()
        {
            BeginUpdate();
            if (MenuDate != DateTime.MinValue)
            {
                MenuDate = MenuDate.AddDays(-1.0);
                _useFilteredByMealKind = true;
                await SetMealKind();
            }
            if (MenuDate.Date < DateTime.Today.Date)
            {
                MenuDate = DateTime.Today;
                _useFilteredByMealKind = true;
                await SetMealKind();
            }
            EndUpdate();
        }

        /// <summary>
        /// Opens the settings page inside a BeginUpdate/EndUpdate pair.
        /// </summary>
        private async Task OpenSettingsAsync()
        {
            BeginUpdate();
            await NavigationService.NavigateAsync("SettingPage");
            EndUpdate();
        }

        /// <summary>
        /// The list is cleared before the canteens are fetched, and the canteens are requested for
        /// MenuDate through the executioner's queue. A null result returns with the list still
        /// empty. Otherwise the popup opens and the choice is handled in OnNavigatedTo.
        /// </summary>
        private async Task ChangeCanteenAsync()
        {
            BeginUpdate();
            try
            {
                ClearMenuItems();
                _canteens = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(MenuDate, _operatorService.GetCanteensAsync);

                if (_canteens == null)
                {
                    return;
                }
                else
                {
                    var data = _canteens.Select(x => x.CanteenDescription).ToArray();
                    await NavigationService.CustomPopUp(data, PopUpProvider,
                        -1, MobilKredit.Resources.MobilKredit.ChangeCanteen, 350, 300, 30);
                }
            }
            catch (NetworkErrorException ex)
            {
                InformationText = ex.Message;
                IsRetryButtonVisible = true;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// The balance reload and SetMenu run as one queued task sharing one token, so the balance
        /// is always reloaded before the menu.
        /// </summary>
        private async Task RefreshAsync()
        {
            IsRefreshing = true;
            BeginUpdate();
            _useFilteredByMealKind = true;
            try
            {
                ClearMenuItems();
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(async token =>
                {
                    await _operatorService.ReloadAccountBalance(token);

                    await SetMenu(MenuDate, token);
                });
             }
            catch (NetworkErrorException ex)
            {
                InformationText = ex.Message;
                IsRetryButtonVisible = true;
            }
            finally
            {
                IsRefreshing = false;
                EndUpdate();
            }
        }

        /// <summary>
        /// After loading, the meal-kind popup is offered only when the system setting
        /// FilterByMealKind is on, the flag is set and there are items. The flag is cleared before
        /// the popup and set back to true when FilterByMealKind returns false.
        /// </summary>
        private async Task SetMealKind()
        {
            BeginUpdate();
            try
            {
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(token => SetMenu(MenuDate, token));

                if (GlobalInfo.SystemSettings.FilterByMealKind && _useFilteredByMealKind)
                {
                    if (MenuItems != null && MenuItems.Count > 0)
                    {
                        _useFilteredByMealKind = false;
                        if (!await FilterByMealKind())
                        {
                            _useFilteredByMealKind = true;
                        }
                    }
                }
            }
            catch (NetworkErrorException ex)
            {
                InformationText = ex.Message;
                IsRetryButtonVisible = true;
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
