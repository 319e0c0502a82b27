/*
 * View model for a receipts list page that loads sales slips whose dates fall between DateMin and
 * DateMax through the operator service. Loads run through the tasks executioner's queue, which
 * passes each one a cancellation token. Becoming the active tab triggers a full refresh, and
 * leaving it asks the executioner's token queue to terminate old loading. Each operation is
 * wrapped in BeginUpdate and EndUpdate from the base class. Network failures are caught, shown as
 * InformationText, and make the retry button visible.
 */
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Services;
using Prism;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobilKredit.ViewModels
{
    public partial class ReceiptsPageViewModel : ViewModelBase, IActiveAware
    {
        #region Enum
        enum DatePickerMinMax
        {
            Min,
            Max
        }
        #endregion

        #region Private
        /// <summary>
        /// Backing field for Receipts; it stays null until the first clear or load creates a
        /// collection.
        /// </summary>
        ObservableCollection<SalesSlipItem> _receipts;
        IGlobalInformation _globalInfo;
        readonly OperatorService _operatorService;
        readonly OrderingService _orderingService;
        readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private bool _isActive;
        private DateTime _dateMin;
        private DateTime _dateMax;
        private SmsMessagesService _smsMessagesService;
        private bool _isRetryButtonVisible;



        DatePickerMinMax IsMinOrMax { get; set; }
        #endregion


        #region Public
        public ReceiptsPageViewModel(OperatorService operatorService,
                                     INavigationService navigationService,
                                     IGlobalInformation globalInfo,
                                     OrderingService orderingService,
                                     IPageDialogService dialogService,
                                     SmsMessagesService smsMessagesService,
                                     ViewModelTasksExecutioner viewModelTasksExecutioner)
            : base(navigationService)
        {
            SmsMessagesService = smsMessagesService;
            _orderingService = orderingService;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            GlobalInfo = globalInfo;
            _operatorService = operatorService;

            // The default window runs from one month before today to one month after, so a first
            // load without any date change covers about two months.
            _dateMin = DateTime.Today.AddMonths(-1);
            _dateMax = DateTime.Today.AddMonths(1);
            OpenSettingsCommand = new DelegateCommand(async () => await OpenSettings());
            // Refreshing and tapping are allowed only while not busy; ChangeCanExecuteCommands
            // re-raises these predicates so bound controls follow the busy state.
            RefreshCommand = new DelegateCommand(async () => await RefreshAsync(), () => !IsBusy);
            ItemTappedCommand = new DelegateCommand<SalesSlipItem>(async (selectedItem) => { await SaleSlipTapped(selectedItem); }, (selectedItem) => !IsBusy);
            SelectUserCommand = new DelegateCommand(async () => await SelectUser());
            // The date commands run only on the active tab and only with a non-null date, which is
            // what lets SelectNewDateTimeMin and SelectNewDateTimeMax read newDateTime.Value
            // without a check.
            SelectNewDateTimeMinCommand = new DelegateCommand<DateTime?>(async (newDateTime) => await SelectNewDateTimeMin(newDateTime), (newDateTime) =>
            {
                if (!IsActive)
                    return false;
                if (!newDateTime.HasValue)
                    return false;
                return true;
            });
            SelectNewDateTimeMaxCommand = new DelegateCommand<DateTime?>(async (newDateTime) => await SelectNewDateTimeMax(newDateTime), (newDateTime) =>
            {
                if (!IsActive)
                    return false;
                if (!newDateTime.HasValue)
                    return false;
                return true;
            });

            // Activation drives loading: the handler refreshes on activation and cancels pending
            // work on deactivation.
            IsActiveChanged += TabbedPage_IsActiveChanged;

            // On iOS, when the receivables setting is on, the first refresh is started from the
            // constructor instead of waiting for an activation change.
            if (Device.RuntimePlatform == "iOS" && GlobalInfo.SystemSettings.IsReceivables)
                RefreshCommand.Execute();
        }

        public DelegateCommand<SalesSlipItem> ItemTappedCommand { get; set; }
        public DelegateCommand SelectUserCommand { get; }
        public DelegateCommand<DateTime?> SelectNewDateTimeMinCommand { get; }
        public DelegateCommand<DateTime?> SelectNewDateTimeMaxCommand { get; }
        public DelegateCommand RefreshCommand { get; set; }
        public DelegateCommand OpenSettingsCommand { get; set; }
        public ObservableCollection<SalesSlipItem> Receipts
        {
            get { return _receipts; }
            set { SetProperty(ref _receipts, value); }
        }
        public DateTime DateMin
        {
            get { return _dateMin; }
            set { SetProperty(ref _dateMin, value); }
        }
        public DateTime DateMax
        {
            get { return _dateMax; }
            set { SetProperty(ref _dateMax, value); }
        }

        private bool _isRefreshing = false;
        /// <summary>
        /// Unlike the SetProperty-based properties, this setter raises PropertyChanged on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
        }

        public SmsMessagesService SmsMessagesService
        {
            get
            {
                return _smsMessagesService;
            }
            set
            {
                SetProperty(ref _smsMessagesService, value);
            }
        }

        public IGlobalInformation GlobalInfo
        {
            get { return _globalInfo; }
            // Change notification is raised only for non-null values, so assigning null clears the
            // field without notifying bindings.
            set
            {
                _globalInfo = value;
                if (_globalInfo != null)
                {
                    RaisePropertyChanged(nameof(GlobalInfo));
                }
            }
        }


        public bool IsActive
        {
            get { return _isActive; }
            // Prism's SetProperty calls RaiseIsActiveChanged only when the value actually changes,
            // so setting the same state twice does not trigger a second refresh or cancellation.
            set { SetProperty(ref _isActive, value, RaiseIsActiveChanged); }
        }
        public event EventHandler IsActiveChanged;
        protected virtual void RaiseIsActiveChanged()
        {
            IsActiveChanged?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// This is async void because it handles an event; only NetworkErrorException is turned
        /// into the retry state here.
        /// </summary>
        private async void TabbedPage_IsActiveChanged(object sender, System.EventArgs e)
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
                IsRetryButtonVisible = true;
                this.InformationText = ex.Message;
            }
            finally
            {
                EndUpdate();
            }
        }


        public bool IsRetryButtonVisible
        {
            set
            {
                SetProperty(ref _isRetryButtonVisible, value);
            }
            get
            {
                return _isRetryButtonVisible;
            }
        }


        #endregion

        #region Overrides
        /// <summary>
        /// When the collection already exists it is cleared in place, and PropertyChanged is raised
        /// so bindings on the property re-read it; otherwise a new empty collection is assigned.
        /// </summary>
        void ClearReceipts()
        {
            if (Receipts == null)
            {
                Receipts = new ObservableCollection<SalesSlipItem>();
            }
            else
            {
                Receipts.Clear();
                RaisePropertyChanged(nameof(Receipts));
            }
        }

        async Task SaleSlipTapped(SalesSlipItem selectedItem)
        {
            INavigationParameters parameter = new NavigationParameters();
            parameter.Add("Receipt", selectedItem);
            await NavigationService.NavigateAsync("ReceiptsDetailPage", parameter);
        }

        /// <summary>
        /// Clears the current list before fetching so that stale slips are not shown while the
        /// request for the new range runs. A null result is treated as an empty list. An empty
        /// result hides the retry button and shows the no-items text instead.
        /// </summary>
        async Task SetReceipts(DateTime minDate, DateTime maxDate, CancellationToken token)
        {
            BeginUpdate();
            try
            {
                ClearReceipts();
                var lst = await _operatorService.GetReceipts(minDate, maxDate, token);

                if (lst != null)
                    Receipts = new ObservableCollection<SalesSlipItem>(lst);
                else
                    Receipts = new ObservableCollection<SalesSlipItem>();

                if (!Receipts.Any())
                {
                    IsRetryButtonVisible = false;
                    InformationText = Resources.MobilKredit.NoItems;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
        /// <summary>
        /// The executioner is disposed after the base teardown, so no queued load can run once the
        /// view model is destroyed.
        /// </summary>
        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }
        /// <summary>
        /// Re-evaluates the predicates of the commands whose availability depends on IsBusy or
        /// IsActive.
        /// </summary>
        protected override void ChangeCanExecuteCommands()
        {
            base.ChangeCanExecuteCommands();
            SelectUserCommand.RaiseCanExecuteChanged();
            RefreshCommand.RaiseCanExecuteChanged();
            ItemTappedCommand.RaiseCanExecuteChanged();
            SelectNewDateTimeMaxCommand.RaiseCanExecuteChanged();
            SelectNewDateTimeMinCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Command
        /// <summary>
        /// DateMax is assigned before the try block, so the picker's bound value updates even if
        /// the reload then fails with a network error.
        /// </summary>
        async Task SelectNewDateTimeMax(DateTime? newDateTime)
        {
            BeginUpdate();
            DateMax = newDateTime.Value;
            try
            {
                // The lambda reads DateMin and DateMax when the queued task runs, so it uses the
                // newest range at that moment.
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(token => SetReceipts(DateMin, DateMax, token));
            }
            catch (NetworkErrorException ex)
            {
                IsRetryButtonVisible = true;
                this.InformationText = ex.Message;
            }
            finally
            {
                EndUpdate();
            }

        }


        async Task SelectNewDateTimeMin(DateTime? newDateTime)
        {
            BeginUpdate();
            // Mirrors SelectNewDateTimeMax for the lower bound, with the same reliance on the
            // command predicate for a non-null value.
            DateMin = newDateTime.Value;
            try
            {
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(token => SetReceipts(DateMin, DateMax, token));
            }
            catch (NetworkErrorException ex)
            {
                IsRetryButtonVisible = true;
                this.InformationText = ex.Message;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Navigation to the user info page is bracketed by BeginUpdate and EndUpdate, so the
        /// busy-dependent commands are re-evaluated around it.
        /// </summary>
        async Task SelectUser()
        {
            BeginUpdate();
            await NavigationService.NavigateAsync("UserInfoPage");
            EndUpdate();
        }


        /// <summary>
        /// A full refresh reloads the account balance, then the receipts for the current range,
        /// then the unread-SMS animation state, all under one queued token. If an earlier step
        /// throws a NetworkErrorException, the later steps do not run.
        /// </summary>
        async Task RefreshAsync()
        {
            BeginUpdate();
            // Drives the pull-to-refresh indicator; the finally block resets it so the spinner
            // stops on success or failure alike.
            IsRefreshing = true;

            try
            {
                // The list is emptied before the task is queued, so it appears empty while the
                // balance reload runs, ahead of the clear inside SetReceipts.
                ClearReceipts();


                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(async token =>
                {
                    await _operatorService.ReloadAccountBalance(token);
                    await SetReceipts(DateMin, DateMax, token);
                    await SmsMessagesService.IsUnreadSmsMessagesAnimation(token);
                });
            }
            catch (NetworkErrorException ex)
            {
                IsRetryButtonVisible = true;
                this.InformationText = ex.Message;
            }
            finally
            {
                IsRefreshing = false;
                EndUpdate();
            }
        }

        /// <summary>
        /// Opens the settings page, wrapped in the same busy bracket as SelectUser.
        /// </summary>
        async Task OpenSettings()
        {
            BeginUpdate();
            await NavigationService.NavigateAsync("SettingPage");
            EndUpdate();
        }
        #endregion
    }
}
