/*
 * Shows an account's history for a date range, grouped under one localized day heading per
 * distinct date. A load starts when the tab becomes active, when the refresh command runs, and
 * when either date bound changes. Each load is handed to the tasks executioner with a cancellation
 * token, and SetHistory does the fetch and the grouping. When the tab is left, the executioner's
 * queue service is asked to terminate old loading. On any of these paths, a NetworkErrorException
 * sets InformationText and shows the retry button; the remaining commands only navigate to other
 * pages.
 */
using Symenex.Common.Services;
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Services;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MobilKredit.ViewModels
{
    /// <summary>
    /// IsActive comes from Prism.IActiveAware, which the hosting tab container sets when this tab
    /// is selected or left; each change raises IsActiveChanged, and that event drives loading.
    /// </summary>
    public class HistoryPageViewModel : ViewModelBase, Prism.IActiveAware
    {
        #region private fields
        private bool _isRefreshing = false;
        private ObservableCollection<GroupHistoryItemByString> _historyItems;
        private IGlobalInformation _globalInfo;
        /// <summary>
        /// These are the range bounds passed to the history service; only their Date parts are
        /// used.
        /// </summary>
        private DateTime _dateMin;
        private DateTime _dateMax;
        private readonly OperatorService _operatorService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private bool _isActive;
        private SmsMessagesService _smsMessagesService;
        #endregion

        public HistoryPageViewModel(
            INavigationService navigationService,
            IGlobalInformation globalInfo,
            OperatorService operatorService,
            SmsMessagesService smsMessagesService,
            ViewModelTasksExecutioner viewModelTasksExecutioner)
            : base(navigationService)
        {
            GlobalInfo = globalInfo;
            this.SmsMessagesService = smsMessagesService;
            this._operatorService = operatorService;
            this._viewModelTasksExecutioner = viewModelTasksExecutioner;
            // The default range runs from one calendar month back to today. AddMonths clamps the
            // day, so on 31 March the minimum becomes the last day of February.
            _dateMin = DateTime.Today.AddMonths(-1);
            _dateMax = DateTime.Today;

            // Refresh and item taps are disabled while IsBusy is true; ChangeCanExecuteCommands
            // makes the UI query these predicates again.
            RefreshCommand = new DelegateCommand(async () => await RefreshAsync(), () => !this.IsBusy);

            ItemTappedCommand = new DelegateCommand<AccountHistoryItem>(async (AccountHistoryItem selectedItem) => await ItemTapped(selectedItem), (AccountHistoryItem selectedItem) => !this.IsBusy);

            OpenSettingsCommand = new DelegateCommand(async () => await OpenSettings());

            SelectUserCommand = new DelegateCommand(async () => await SelectUser());

            // The date commands run only on the active tab and only with a value, so
            // SelectNewDateTimeMin and SelectNewDateTimeMax can read newDateTime.Value directly.
            SelectNewDateTimeMinCommand = new DelegateCommand<DateTime?>(async (DateTime? newDateTime) => await SelectNewDateTimeMin(newDateTime), (DateTime? newDateTime) =>
            {
                if (!this.IsActive)
                    return false;
                if (!newDateTime.HasValue)
                    return false;
                return true;
            });

            SelectNewDateTimeMaxCommand = new DelegateCommand<DateTime?>(async (DateTime? newDateTime) => await SelectNewDateTimeMax(newDateTime), (DateTime? newDateTime) =>
            {
                if (!this.IsActive)
                    return false;
                if (!newDateTime.HasValue)
                    return false;
                return true;
            });

            // The handler is subscribed in the constructor, so the first activation by the tab
            // host already triggers a refresh.
            this.IsActiveChanged += TabbedPage_IsActiveChanged;
        }

        public DelegateCommand RefreshCommand { get; }
        public DelegateCommand OpenSettingsCommand { get; }
        public DelegateCommand SelectUserCommand { get; }
        public DelegateCommand<DateTime?> SelectNewDateTimeMinCommand { get; }
        public DelegateCommand<DateTime?> SelectNewDateTimeMaxCommand { get; }
        public DelegateCommand<AccountHistoryItem> ItemTappedCommand { get; }
        public bool IsRefreshing { get => _isRefreshing; set => SetProperty(ref _isRefreshing, value); }
        public SmsMessagesService SmsMessagesService { get => _smsMessagesService; set => SetProperty(ref _smsMessagesService, value); }

        public ObservableCollection<GroupHistoryItemByString> HistoryItems { get => _historyItems; set => SetProperty(ref _historyItems, value); }

        public IGlobalInformation GlobalInfo
        {
            get => _globalInfo;
            set => SetProperty(ref _globalInfo, value);
        }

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

        public event EventHandler IsActiveChanged;
        public bool IsActive
        {
            get => _isActive;
            set
            {
                // SetProperty invokes RaiseIsActiveChanged only when the value actually changes,
                // so setting the same state twice does not reload.
                SetProperty(ref _isActive, value, RaiseIsActiveChanged);
            }
        }

        private bool _isRetryButtonVisible;
        public bool IsRetryButtonVisible { get => _isRetryButtonVisible; set => SetProperty(ref _isRetryButtonVisible, value); }


        protected virtual void RaiseIsActiveChanged()
        {
            IsActiveChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// This is an async void event handler. On activation it refreshes; on deactivation it asks
        /// the executioner's queue service to terminate old loading.
        /// </summary>
        private async void TabbedPage_IsActiveChanged(object sender, EventArgs e)
        {
            this.BeginUpdate();
            try
            {
                if (this.IsActive)
                {
                    await this.RefreshAsync();
                }
                else
                {
                    await _viewModelTasksExecutioner.ViewModelsCancellationTokensQueueService.TerminateOldLoading();
                }
            }
            catch (NetworkErrorException ex)
            {
                this.InformationText = ex.Message;
                this.IsRetryButtonVisible = true;
            }
            finally
            {
                this.EndUpdate();
            }
        }

        private enum DatePickerMinMax
        {
            Min,
            Max
        }

        /// <summary>
        /// An existing collection is reused and cleared in place. The explicit property-changed
        /// notification makes bindings re-read HistoryItems even though the reference is unchanged.
        /// </summary>
        private void ClearHistory()
        {
            if (HistoryItems == null)
                this.HistoryItems = new ObservableCollection<GroupHistoryItemByString>();
            else
            {
                HistoryItems.Clear();
                this.RaisePropertyChanged(nameof(HistoryItems));
            }
        }

        private async Task OpenHistoryInfo(AccountHistoryItem historyItem)
        {
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add(nameof(AccountHistoryItem), historyItem);
            await NavigationService.NavigateAsync("HistoryInfoPage", parameters);
        }

        /// <summary>
        /// Runs inside the executioner's queued task and uses its token. A NetworkErrorException is
        /// handled here, so a failed fetch still leaves a cleared list and shows the retry button.
        /// </summary>
        private async Task SetHistory(DateTime minDate, DateTime maxDate, CancellationToken token)
        {
            BeginUpdate();
            try
            {
                ClearHistory();
                // .Date drops any time of day from the picker values, so the service receives
                // whole-day bounds.
                var list = await _operatorService.GetAccountHistoryAsync(minDate.Date, maxDate.Date, token);
                var history = list?.ToList();
                // A null result yields an empty list without the no-items message; an empty list
                // falls through to the check below instead.
                if (history == null)
                {
                    this.HistoryItems = new ObservableCollection<GroupHistoryItemByString>();
                    return;
                }
                // Distinct keeps first-appearance order, so groups follow the order the service
                // returned. Example: items dated 5, 5 and 3 give two groups, the 5th with two
                // items, then the 3rd with one.
                var dateKeys = history.Select(x => x.Date).Distinct().ToList();
                
                // Each group's heading is its date with the weekday name in GlobalInfo.Language.
                this.HistoryItems = new ObservableCollection<GroupHistoryItemByString>(dateKeys.Select(date => new { date = date, items = history.Where(x => x.Date == date) })
                    .Select(e => new GroupHistoryItemByString(DateTimeHelper.GetDateWithNameOfWeek(e.date, GlobalInfo.Language), e.items)));
                // Only an empty, non-null result reaches here without groups; the retry button
                // stays hidden because nothing failed.
                if (!this.HistoryItems.Any())
                {
                    this.InformationText = MobilKredit.Resources.MobilKredit.NoItems;
                    this.IsRetryButtonVisible = false;
                }
            }
            catch (NetworkErrorException ex)
            {
                this.InformationText = ex.Message;
                this.IsRetryButtonVisible = true;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Disposes the tasks executioner when the view model is destroyed, so no queued load can
        /// be started after this.
        /// </summary>
        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }

        /// <summary>
        /// OpenSettingsCommand is not listed because it has no can-execute predicate.
        /// </summary>
        protected override void ChangeCanExecuteCommands()
        {
            base.ChangeCanExecuteCommands();
            this.ItemTappedCommand.RaiseCanExecuteChanged();
            this.RefreshCommand.RaiseCanExecuteChanged();
            this.SelectNewDateTimeMaxCommand.RaiseCanExecuteChanged();
            this.SelectUserCommand.RaiseCanExecuteChanged();
            this.SelectNewDateTimeMinCommand.RaiseCanExecuteChanged();
        }

        private async Task SelectNewDateTimeMax(DateTime? newDateTime)
        {
            this.BeginUpdate();
            // DateMax is set before the reload so the queued SetHistory reads the new bound; the
            // can-execute predicate has already rejected null.
            this.DateMax = newDateTime.Value;
            try
            {
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(token => SetHistory(DateMin, DateMax, token));
            }
            catch (NetworkErrorException ex)
            {
                this.InformationText = ex.Message;
                this.IsRetryButtonVisible = true;

            }
            finally
            {
                this.EndUpdate();
            }
        }

        private async Task SelectNewDateTimeMin(DateTime? newDateTime)
        {
            this.BeginUpdate();
            // DateMin is set first for the same reason as in SelectNewDateTimeMax.
            this.DateMin = newDateTime.Value;
            try
            {
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(token => SetHistory(DateMin, DateMax, token));
            }
            catch (NetworkErrorException ex)
            {
                this.InformationText = ex.Message;
                this.IsRetryButtonVisible = true;
            }
            finally
            {
                this.EndUpdate();
            }
        }

        private async Task SelectUser()
        {
            this.BeginUpdate();
            await NavigationService.NavigateAsync("UserInfoPage");
            this.EndUpdate();
        }

        private async Task OpenSettings()
        {
            this.BeginUpdate();
            await NavigationService.NavigateAsync("SettingPage");
            this.EndUpdate();
        }

        private async Task ItemTapped(AccountHistoryItem selectedItem)
        {
            this.BeginUpdate();
            await OpenHistoryInfo(selectedItem);
            this.EndUpdate();
        }

        /// <summary>
        /// Clears the list first so the old entries disappear at once. One queued task then reloads
        /// the balance, the history and the unread-SMS indicator, in that order and with the same
        /// token.
        /// </summary>
        private async Task RefreshAsync()
        {
            this.BeginUpdate();
            this.IsRefreshing = true;
            try
            {
                ClearHistory();
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(async token =>
                {
                    await _operatorService.ReloadAccountBalance(token);
                    await SetHistory(DateMin, DateMax, token);
                    await SmsMessagesService.IsUnreadSmsMessagesAnimation(token);

                });
            }
            catch (NetworkErrorException ex)
            {
                // A NetworkErrorException from SetHistory is already handled inside it, so this
                // catches the ones that reach this await from the other steps.
                this.InformationText = ex.Message;
                this.IsRetryButtonVisible = true;

            }
            finally
            {
                // IsRefreshing is reset here so the refresh indicator stops even when the load
                // fails.
                this.IsRefreshing = false;
                this.EndUpdate();
            }
        }
    }
}
