/*
 * Loads the user's orders for a date window, by default from today to one month ahead, and groups
 * them through OrderingService for the orders tab. A reload runs when the tab becomes active, when
 * the page is returned to, on pull-to-refresh, and whenever either end of the window is picked.
 * Each reload goes through ViewModelTasksExecutioner with a cancellation token, and losing the
 * active state asks its queue to end older loads. Tapping an order opens OrderCreatedPage with the
 * order and the current window. Network failures end up as InformationText with the retry button
 * shown.
 */
using System;
using Prism.Commands;
using Prism.Navigation;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MobilKredit.Models;
using MobilKredit.Services;
using Prism;
using Prism.Services;
using MobilKredit.Symenex.Models;
using MobilKredit.Exceptions;
using Xamarin.Forms;

namespace MobilKredit.ViewModels
{
    /// <summary>
    /// Orders tab; it reloads when it becomes the active tab or is come back to, and stops pending
    /// loads when it stops being active.
    /// </summary>
    public class OrdersPageViewModel : ViewModelBase, IActiveAware, INavigatedAware
    {
        private OperatorService _operatorService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private bool _isRefreshing;
        private IGlobalInformation _globalInfo;
        private DateTime _dateMin;
        private DateTime _dateMax;
        private bool _isActive;
        private OrderingService _orderingService;
        private ObservableCollection<GroupOrderItemByString> _orderItems;
        private SmsMessagesService _smsMessagesService;
        private bool _isRetryButtonVisible;

        public OrdersPageViewModel(OperatorService operatorService, INavigationService navigationService,
            IGlobalInformation globalInfo, OrderingService orderingService, SmsMessagesService smsMessagesService,
            ViewModelTasksExecutioner viewModelTasksExecutioner) : base(navigationService)
        {
            SmsMessagesService = smsMessagesService;
            OrderingService = orderingService;
            GlobalInfo = globalInfo;
            _operatorService = operatorService;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            // A start day D gives a window from D to the same day of the next month, with
            // AddMonths moving to the month's last day when that day does not exist;
            // DateTime.Today already carries no time of day.
            _dateMin = DateTime.Today;
            _dateMax = DateTime.Today.AddMonths(1);

            RefreshCommand = new DelegateCommand(async () => await RefreshAsync(),
                () => !IsBusy);
            
            ItemTappedCommand = new DelegateCommand<OrderItem>(async selectedItem => { await OpenOrder(selectedItem); },
                (selectedItem) => !IsBusy);

            SelectUserCommand = new DelegateCommand(
                async () => await SelectUser());

            OpenSettingsCommand = new DelegateCommand(
                async () => await OpenSettings());

            // Both date commands run only while the tab is active and a date was supplied, which
            // is what lets the .Value reads in SelectNewDateTimeMin and SelectNewDateTimeMax
            // succeed when invoked through them. Unlike the refresh and tap commands, they do not
            // check IsBusy.
            SelectNewDateTimeMinCommand = new DelegateCommand<DateTime?>(
                async (newDateTime) => await SelectNewDateTimeMin(newDateTime),
                (newDateTime) =>
                {
                    if (!IsActive)
                    {
                        return false;
                    }

                    if (newDateTime == null)
                    {
                        return false;
                    }

                    return true;
                });

            SelectNewDateTimeMaxCommand = new DelegateCommand<DateTime?>(
                async (newDateTime) => await SelectNewDateTimeMax(newDateTime),
                (newDateTime) =>
                {
                    if (!IsActive)
                    {
                        return false;
                    }

                    if (newDateTime == null)
                    {
                        return false;
                    }

                    return true;
                }
            );
            
            // The view model listens to its own event, so every change of IsActive starts either a
            // reload or a cancellation.
            IsActiveChanged += TabbedPage_IsActiveChanged;
        }

        public SmsMessagesService SmsMessagesService
        {
            get => _smsMessagesService;
            set => SetProperty(ref _smsMessagesService, value);
        }

        public OrderingService OrderingService
        {
            get => _orderingService;
            set => SetProperty(ref _orderingService, value);
        }

        public DelegateCommand RefreshCommand { get; set; }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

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

        public bool IsActive
        {
            get => _isActive;
            // Prism's SetProperty runs the callback only when the value actually changes, so
            // setting the same state twice raises IsActiveChanged once.
            set => SetProperty(ref _isActive, value, RaiseIsActiveChanged);
        }

        public DelegateCommand OpenSettingsCommand { get; set; }

        public DelegateCommand<DateTime?> SelectNewDateTimeMinCommand { get; }
        public DelegateCommand<DateTime?> SelectNewDateTimeMaxCommand { get; }

        public ObservableCollection<GroupOrderItemByString> OrderItems
        {
            get => _orderItems;
            private set => SetProperty(ref _orderItems, value);
        }

        public DelegateCommand SelectUserCommand { get; private set; }

        public DelegateCommand<OrderItem> ItemTappedCommand { get; set; }

        public bool IsRetryButtonVisible
        {
            get => _isRetryButtonVisible;
            set => SetProperty(ref _isRetryButtonVisible, value);
        }

        public event EventHandler IsActiveChanged;

        protected virtual void RaiseIsActiveChanged()
        {
            IsActiveChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Becoming active reloads everything, and becoming inactive asks the queue to end loads
        /// that are still pending. As an async void handler, this method handles only
        /// NetworkErrorException, turning it into the info text and the retry button.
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

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// Back from an order (changed, cancelled ...), the list and the balance load again.
        /// </summary>
        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == NavigationMode.Back)
            {
                await RefreshAsync();
            }
        }

        /// <summary>
        /// The first call creates the collection. Later calls empty it in place and raise
        /// OrderItems explicitly, so bindings read the property again.
        /// </summary>
        private void ClearItems()
        {
            if (OrderItems == null)
            {
                OrderItems = new ObservableCollection<GroupOrderItemByString>();
            }
            else
            {
                OrderItems.Clear();
                RaisePropertyChanged(nameof(OrderItems));
            }
        }

        /// <summary>
        /// The keys come from OrderCreatedPageViewModel, so both pages agree on them. No
        /// SelectedItem is sent, so the price highlight on that page stays off.
        /// </summary>
        private async Task OpenOrder(OrderItem orderItem)
        {
            INavigationParameters parameters = new NavigationParameters();
            parameters.Add(OrderCreatedPageViewModel.OrderItemParam, orderItem);
            parameters.Add(OrderCreatedPageViewModel.DateMinParam, DateMin);
            parameters.Add(OrderCreatedPageViewModel.DateMaxParam, DateMax);

            await NavigationService.NavigateAsync("OrderCreatedPage", parameters);
        }

        /// <summary>
        /// Reloads the list for the given window; with no user, nothing is fetched and the list is
        /// left as it was. Both dates are cut to midnight before the request.
        /// </summary>
        private async Task SetOrders(DateTime minDate, DateTime maxDate, System.Threading.CancellationToken token)
        {
            BeginUpdate();
            try
            {
                if (GlobalInfo.User != null)
                {
                    // Удаляем список закзов
                    ClearItems();
                    var orderItems = await _operatorService.GetOrdersAsync(0, minDate.Date, maxDate.Date, token);
                    if (orderItems != null)
                    {
                        List<OrderItem> orders = new List<OrderItem>(orderItems);
                        // Orders whose mode is None lose any exchange flag, in line with the order
                        // page, which gives such orders no action label.
                        foreach (var orderItem in orders.Where((x) =>
                            x.CancellationMode == OrderCancellationMode.None && x.IsInExchange))
                        {
                            orderItem.IsInExchange = false;
                        }

                        // The grouped collection replaces the one ClearItems prepared. An empty
                        // result sets the NoItems text and hides retry, while a null result leaves
                        // the cleared list with no text.
                        OrderItems = _orderingService.CreateOrdersGroup(orders);
                        
                        if (!OrderItems.Any())
                        {
                            InformationText = Resources.MobilKredit.NoItems;
                            IsRetryButtonVisible = false;
                        }
                    }
                }
            }
            catch (NetworkErrorException e)
            {
                // The error is caught here, so the NetworkErrorException handlers in the callers
                // are not reached by a failed order request; the list becomes empty and retry is
                // shown.
                OrderItems = new ObservableCollection<GroupOrderItemByString>();
                InformationText = e.Message;
                IsRetryButtonVisible = true;
            }
            finally
            {
                EndUpdate();
            }
        }

        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }

        /// <summary>
        /// Re-evaluates, after the base ones, the commands whose CanExecute depends on IsBusy or
        /// IsActive.
        /// </summary>
        protected override void ChangeCanExecuteCommands()
        {
            base.ChangeCanExecuteCommands();
            
            ItemTappedCommand.RaiseCanExecuteChanged();
            RefreshCommand.RaiseCanExecuteChanged();
            SelectNewDateTimeMaxCommand.RaiseCanExecuteChanged();
            SelectNewDateTimeMinCommand.RaiseCanExecuteChanged();
            SelectUserCommand.RaiseCanExecuteChanged();
        }

        private async Task SelectUser()
        {
            BeginUpdate();
            await NavigationService.NavigateAsync("UserInfoPage");
            EndUpdate();
        }

        /// <summary>
        /// The new upper bound is stored before the load, so it stays even when the request fails.
        /// The lambda reads DateMin and DateMax at the moment the queue runs it.
        /// </summary>
        private async Task SelectNewDateTimeMax(DateTime? newDateTime)
        {
            BeginUpdate();
            DateMax = newDateTime.Value;
            try
            {
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(token => SetOrders(DateMin, DateMax, token));
            }
            catch (NetworkErrorException exception)
            {
                InformationText = exception.Message;
                IsRetryButtonVisible = true;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Same flow as SelectNewDateTimeMax, applied to the lower bound.
        /// </summary>
        private async Task SelectNewDateTimeMin(DateTime? newDateTime)
        {
            BeginUpdate();
            DateMin = newDateTime.Value;
            try
            {
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(token => SetOrders(DateMin, DateMax, token));
            }
            catch (NetworkErrorException e)
            {
                InformationText = e.Message;
                IsRetryButtonVisible = true;
            }
            finally
            {
                EndUpdate();
            }
        }

        private async Task OpenSettings()
        {
            BeginUpdate();
            await NavigationService.NavigateAsync("SettingPage");
            EndUpdate();
        }

        /// <summary>
        /// Three steps run in order inside one queued task that shares a token: the balance, then
        /// the orders, then the unread SMS indicator. A network error in the balance step skips the
        /// other two steps, but a failed order request is handled inside SetOrders, so the SMS step
        /// still runs. IsRefreshing is cleared in finally, so the refresh indicator also stops
        /// after a failure.
        /// </summary>
        private async Task RefreshAsync()
        {
            BeginUpdate();
            IsRefreshing = true;
            try
            {
                // The list is emptied before the queue runs, so old orders vanish at once, and
                // SetOrders empties it again for its own call.
                ClearItems();
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(async token =>
                {
                    await _operatorService.ReloadAccountBalance(token);
                    await SetOrders(DateMin, DateMax, token);
                    await SmsMessagesService.IsUnreadSmsMessagesAnimation(token);
                });
            }
            catch (NetworkErrorException e)
            {
                InformationText = e.Message;
                IsRetryButtonVisible = true;
            }
            finally
            {
                IsRefreshing = false;
                EndUpdate();
            }
        }

        private enum DatePickerMinMax
        {
            Min,
            Max
        }
    }
}
