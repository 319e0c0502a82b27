/*
 * Lists the user's accommodation receivables for a date range on a tab page, and reloads them when
 * the tab becomes active, when either date bound changes, or on pull-to-refresh. Loads go through
 * ViewModelTasksExecutioner, which hands each loading delegate a CancellationToken and is told to
 * terminate old loading when the tab goes inactive. RefreshAsync reloads the account balance, the
 * receivables and the unread SMS state in that order under one token, while a date change reloads
 * only the receivables. Network failures become InformationText plus a visible retry button
 * instead of being rethrown.
 */
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Services;
using MobilKredit.Services.Accommodation;
using MobilKredit.Views;
using Prism;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobilKredit.ViewModels
{
    public class AccommodationReceivablesPageViewModel : ViewModelBase, IActiveAware
    {
        #region Privates
        private readonly AccommodationService _accommodationService;
        private readonly OperatorService _operatorService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private ObservableCollection<AccommodationReceivables> _receivables;
        private DateTime _dateMin;
        private DateTime _dateMax;
        private SmsMessagesService _smsMessagesService;
        private bool _isRefreshing;
        private IGlobalInformation _globalInfo;
        /// <summary>
        /// Backing field for IsActive, which the tab host sets; each change fires IsActiveChanged.
        /// </summary>
        private bool _isActive;
        private bool _isRetryButtonVisible;

        #endregion

        #region Command
        public DelegateCommand<AccommodationReceivables> ItemTappedCommand { get; }
        public DelegateCommand OpenSettingsCommand { get; }
        public DelegateCommand RefreshCommand { get; }
        public DelegateCommand SelectUserCommand { get; set; }
        public DelegateCommand<DateTime?> SelectNewDateTimeMinCommand { get; }
        public DelegateCommand<DateTime?> SelectNewDateTimeMaxCommand { get; }

        #endregion

        public event EventHandler IsActiveChanged;

        #region Constructors
        public AccommodationReceivablesPageViewModel(INavigationService navigationService, AccommodationService accommodationService,
            OperatorService operatorService, IGlobalInformation globalInformation, SmsMessagesService smsMessagesService, ViewModelTasksExecutioner viewModelTasksExecutioner) : base(navigationService)
        {
            SmsMessagesService = smsMessagesService;
            _accommodationService = accommodationService;
            _operatorService = operatorService;
            _globalInfo = globalInformation;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;

            // The default range spans two months centred on today: one month back and one month
            // ahead.
            _dateMin = DateTime.Today.AddMonths(-1);
            _dateMax = DateTime.Today.AddMonths(1);

            OpenSettingsCommand = new DelegateCommand(async () => await OpenSettings());
            // Refresh and item taps are blocked while IsBusy is true; ChangeCanExecuteCommands
            // makes the UI re-query these predicates.
            RefreshCommand = new DelegateCommand(async () => await RefreshAsync(), () => !IsBusy);
            ItemTappedCommand = new DelegateCommand<AccommodationReceivables>(async (AccommodationReceivables selectedItem) => await ItemTapped(selectedItem), (AccommodationReceivables selectedItem) => !IsBusy);
            SelectUserCommand = new DelegateCommand(async () => await SelectUser());
            // The date commands need an active tab and a non-null date; the non-null check is what
            // lets SelectNewDateTimeMin and SelectNewDateTimeMax cast the value directly.
            SelectNewDateTimeMinCommand = new DelegateCommand<DateTime?>(async (DateTime? newDateTime) => await SelectNewDateTimeMin(newDateTime), (DateTime? newDateTime) => (IsActive && newDateTime != null));
            SelectNewDateTimeMaxCommand = new DelegateCommand<DateTime?>(async (DateTime? newDateTime) => await SelectNewDateTimeMax(newDateTime), (DateTime? newDateTime) => (IsActive && newDateTime != null));
            // Subscribed here so that activation by the tab host starts a load or ends one; see
            // TabbedPage_IsActiveChanged.
            IsActiveChanged += TabbedPage_IsActiveChanged;

            // On iOS the first load starts right away when receivables are enabled in system
            // settings; this must come after the command and GlobalInfo setup above, since both
            // are used here. On other platforms loading waits for the tab to become active.
            if (Xamarin.Forms.Device.RuntimePlatform == "iOS" && GlobalInfo.SystemSettings.IsReceivables)
                RefreshCommand.Execute();
        }


        #endregion

        #region Properties


        public DateTime DateMin
        {
            get => _dateMin;
            set => SetProperty(ref _dateMin, value);
        }

        public DateTime DateMax
        {
            get => _dateMax;
            set => SetProperty(ref _dateMax, value);
        }

        public SmsMessagesService SmsMessagesService
        {
            get => _smsMessagesService;
            set => SetProperty(ref _smsMessagesService, value);
        }

        public ObservableCollection<AccommodationReceivables> Receivables
        {
            get => _receivables;
            set => SetProperty(ref _receivables, value);
        }

        public bool IsRefreshing
        {
            get => _isRefreshing; set => SetProperty(ref _isRefreshing, value);
        }

        public IGlobalInformation GlobalInfo
        {
            get => _globalInfo; set => SetProperty(ref _globalInfo, value);
        }

        public bool IsActive
        {
            get => _isActive;
            // Prism's SetProperty calls RaiseIsActiveChanged only when the value actually changes,
            // so setting the same value twice does not reload.
            set => SetProperty(ref _isActive, value, RaiseIsActiveChanged);
        }

        public bool IsRetryButtonVisible { get => _isRetryButtonVisible; set => SetProperty(ref _isRetryButtonVisible, value); }

        #endregion

        #region Methods

        protected virtual void RaiseIsActiveChanged() => IsActiveChanged?.Invoke(this, EventArgs.Empty);
        /// <summary>
        /// async void because it is an event handler. Becoming active reloads everything; becoming
        /// inactive asks the queue service to terminate old loading. Only NetworkErrorException is
        /// caught, and it becomes the message plus the retry button.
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
                    await _viewModelTasksExecutioner.ViewModelsCancellationTokensQueueService.TerminateOldLoading();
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
        /// Runs inside the executor with its token. Membership is checked first: users not in
        /// accommodation get the not-in-system text and a retry button, and Receivables is left as
        /// it was. For members the collection is replaced with the rows for DateMin to DateMax as
        /// read at call time, so the date setters must run before this.
        /// </summary>
        private async Task GetReceivables(CancellationToken token)
        {

            BeginUpdate();

            try
            {
                bool isAccommodation = await _accommodationService.IsUserInAccommodationAsync(token);
                if (isAccommodation)
                {
                    Receivables = new ObservableCollection<AccommodationReceivables>(await _accommodationService.GetAccommodationReceivablesAsync(DateMin, DateMax, token));

                    // An empty result shows the no-items text and hides retry.
                    if (!Receivables.Any())
                    {
                        IsRetryButtonVisible = false;
                        InformationText = MobilKredit.Resources.MobilKredit.NoItems;
                    }
                }
                else
                {
                    IsRetryButtonVisible = true;
                    InformationText = MobilKredit.Resources.MobilKredit.AccommodationNotInSystem;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Re-raises CanExecuteChanged so controls bound to these commands re-read IsBusy and
        /// IsActive.
        /// </summary>
        protected override void ChangeCanExecuteCommands()
        {
            base.ChangeCanExecuteCommands();
            ItemTappedCommand.RaiseCanExecuteChanged();
            RefreshCommand.RaiseCanExecuteChanged();
            SelectNewDateTimeMaxCommand.RaiseCanExecuteChanged();
            SelectUserCommand.RaiseCanExecuteChanged();
            SelectNewDateTimeMinCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The executor is disposed with the view model, after the base teardown.
        /// </summary>
        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }

        /// <summary>
        /// DateMax is stored before the reload because GetReceivables reads it when it runs. The
        /// balance and SMS state are not refreshed here, only the list.
        /// </summary>
        private async Task SelectNewDateTimeMax(DateTime? newDateTime)
        {
            DateMax = (DateTime)newDateTime;
            BeginUpdate();

            try
            {
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(GetReceivables);
            }
            catch (NetworkErrorException ex)
            {
                IsRetryButtonVisible = true;
                InformationText = ex.Message;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Same flow as SelectNewDateTimeMax, for the lower bound.
        /// </summary>
        private async Task SelectNewDateTimeMin(DateTime? newDateTime)
        {
            DateMin = (DateTime)newDateTime;
            BeginUpdate();
            try
            {
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(GetReceivables);
            }
            catch (NetworkErrorException ex)
            {
                IsRetryButtonVisible = true;
                InformationText = ex.Message;
            }
            finally
            {
                EndUpdate();
            }
        }

        private async Task SelectUser()
        {
            await NavigationService.NavigateAsync(nameof(UserInfoPage));
        }

        /// <summary>
        /// Passes the tapped item under the detail view model's key; its Initialize reads it back
        /// and builds the detail rows.
        /// </summary>
        private async Task ItemTapped(AccommodationReceivables selectedItem)
        {
            INavigationParameters parameter = new NavigationParameters()
            {
                { AccommodationReceivablesDetailPageViewModel.AccommodationReceivablesItemParam, selectedItem }
            };
            await NavigationService.NavigateAsync(nameof(AccommodationReceivablesDetailPage), parameter);
        }
        /// <summary>
        /// IsRefreshing is reset in finally, so the refresh state ends even when a step throws.
        /// ClearItems runs before the load so old rows disappear while loading. Inside the queued
        /// delegate the three calls run in sequence under one token; if one throws, the later ones
        /// do not run.
        /// </summary>
        private async Task RefreshAsync()
        {
            BeginUpdate();
            IsRefreshing = true;

            try
            {
                ClearItems();
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(async (CancellationToken token) =>
                {
                    await _operatorService.ReloadAccountBalance(token);
                    await GetReceivables(token);
                    await SmsMessagesService.IsUnreadSmsMessagesAnimation(token);
                });
            }
            catch (NetworkErrorException ex)
            {
                IsRetryButtonVisible = true;
                InformationText = ex.Message;
            }
            finally
            {
                IsRefreshing = false;
                EndUpdate();
            }
        }

        /// <summary>
        /// Creates the collection on first use; afterwards it is emptied in place and a change is
        /// raised for the property too, so bindings to Receivables itself are notified.
        /// </summary>
        private void ClearItems()
        {
            if (Receivables == null)
            {
                Receivables = new ObservableCollection<AccommodationReceivables>();
            }
            else
            {
                Receivables.Clear();
                RaisePropertyChanged(nameof(Receivables));
            }
        }

        private async Task OpenSettings()
        {
            await NavigationService.NavigateAsync(nameof(SettingPage));
        }
        #endregion
    }
}
