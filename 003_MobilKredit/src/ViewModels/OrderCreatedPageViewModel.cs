/*
 * Shows one existing meal order and lets the user add it to the device calendar, swap its meal
 * option or canteen, cancel it, or move it into or out of the exchange. Initialize reads the
 * order, an optional menu item and the date window from the navigation parameters. It picks the
 * action button label from the order's cancellation mode and builds the detail list through
 * UpdateList. Each action runs its server calls through the ViewModelTasksExecutioner and brackets
 * its work with BeginUpdate and EndUpdate. A meal or canteen change rebuilds the list from the
 * returned order, and a cancellation ends with navigation back to the root page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MobilKredit.Symenex.Models;
using MobilKredit.Models;
using MobilKredit.Models.ListViewModels;
using MobilKredit.Services;
using MobilKredit.Theme;
using MobilKredit.ViewModels.PopUp;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Forms;
using MobilKredit.Exceptions;
using MobilKredit.Extensions;
using IPageDialogService = Prism.Services.IPageDialogService;
using MenuItem = MobilKredit.Models.MenuItem;

namespace MobilKredit.ViewModels
{
    public class OrderCreatedPageViewModel : ViewModelBase, IInitialize
    {
        /// <summary>
        /// Navigation parameter keys shared with OrdersPageViewModel.OpenOrder, which uses
        /// OrderItemParam, DateMinParam and DateMaxParam. Renaming the OrderItem, DateMin or
        /// DateMax property changes the key on both sides at once through nameof, while
        /// SelectedItemParam is a fixed literal.
        /// </summary>
        public const string OrderItemParam = nameof(OrderItem);
        public const string SelectedItemParam = "SelectedItem";
        public const string DateMinParam = nameof(DateMin);
        public const string DateMaxParam = nameof(DateMax);

        private OperatorService _operatorService;
        private IPageDialogService _pageDialogService;
        private IGlobalInformation _globalInfo;
        private string _orderButtonText;
        private MenuItem _selectedItemMenu;
        private OrderItem _orderItem;
        private string _buttonText;
        private readonly IDialogService _dialogService;
        private readonly ListViewItemsSourceService _lwItemSourceService;
        private readonly OrderCalendar _orderCalendar;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private readonly IToastMessageService _toastMessageService;
        private ObservableCollection<ListViewDataTemplateSource> _orderItemsListView;

        public OrderCreatedPageViewModel(OperatorService operatorService, IPageDialogService pageDialogService,
            INavigationService navigationService, IDialogService dialogService, IGlobalInformation globalInfo,
            ListViewItemsSourceService lwItemSourceService, OrderCalendar orderCalendar,
            ViewModelTasksExecutioner viewModelTasksExecutioner, IToastMessageService toastMessageService) : base(
            navigationService)
        {
            _lwItemSourceService = lwItemSourceService;
            _orderCalendar = orderCalendar;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _toastMessageService = toastMessageService;
            GlobalInfo = globalInfo;
            _operatorService = operatorService;
            _pageDialogService = pageDialogService;
            _dialogService = dialogService;
            // All four commands share the same !IsBusy condition, so while IsBusy is true every
            // one of them reports that it cannot execute.
            AddToCalendarCommand = new DelegateCommand(async () => await AddToCalendar(), () => !IsBusy);
            ChangeCanteenCommand = new DelegateCommand(async () => await ChangeCanteenAsync(), () => !IsBusy);
            ChangeMealAltCommand = new DelegateCommand(async () => await ChangeMealAltAsync(), () => !IsBusy);
            OrderCommand = new DelegateCommand(async () => await Order(), () => !IsBusy);
        }

        /// <summary>
        /// One server call, CancelOrderAsync, serves all three modes, and the mode only picks the
        /// success text; for example, PlaceToExchange shows OrderAddToAuction. Network and
        /// DeleteInsertOrder errors show a toast and leave the page open, because the alert and the
        /// navigation to the root are skipped.
        /// </summary>
        private async Task Order()
        {
            BeginUpdate();
            try
            {
                var message = Resources.MobilKredit.OrderCanNotCancel;
                // The call is awaited before any message is chosen, so a failure goes straight to
                // the catch blocks and no alert appears.
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(OrderItem.IdOrder, _operatorService.CancelOrderAsync);
                switch (OrderItem.CancellationMode)
                {
                    case OrderCancellationMode.Cancel:
                        message = Resources.MobilKredit.OrderCanceled;
                        break;
                    case OrderCancellationMode.PlaceToExchange:
                        message = Resources.MobilKredit.OrderAddToAuction;
                        break;
                    case OrderCancellationMode.TakeFromExchange:
                        message = Resources.MobilKredit.OrderFromAuction;
                        break;
                    default:
                        // None lands here after a successful call, so the finally still ends
                        // the update but the exception leaves the command.
                        throw new ArgumentOutOfRangeException();
                }

                await _pageDialogService.DisplayAlertAsync(Resources.MobilKredit.SuccessOperation, message, Resources.MobilKredit.Cancel);
                // Navigation back to the root happens only after the user dismisses the success
                // alert.
                await NavigationService.GoBackToRootAsync();
            }
            catch (NetworkErrorException e)
            {
                _toastMessageService.LongAlert(e.Message);
            }
            catch (DeleteInsertOrderException e)
            {
                _toastMessageService.LongAlert(e.Message);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Adds an entry for the order's date, with the time of day dropped, using the meal option
        /// and canteen as its text. The result pairs an optional message with a success flag. A
        /// null result shows the generic calendar fault; a false flag shows the returned message,
        /// or that fault when the message is null. A success gets a confirmation alert on iOS only,
        /// and other platforms show nothing. Exceptions are not caught here, but the finally still
        /// ends the update.
        /// </summary>
        private async Task AddToCalendar()
        {
            BeginUpdate();
            try
            {
                var result = await _orderCalendar.AddToCalendar(OrderItem.MealAltDescription,
                    OrderItem.CanteenDescription, OrderItem.Date.Date);

                if (result == null)
                {
                    await _pageDialogService.DisplayAlertAsync(Resources.MobilKredit.Information,
                        Resources.MobilKredit.CalendarFault, Resources.MobilKredit.Ok);
                }
                else if (!result.Item2)
                {
                    var text = result.Item1 ?? Resources.MobilKredit.CalendarFault;
                    await _pageDialogService.DisplayAlertAsync(Resources.MobilKredit.Information, text,
                        Resources.MobilKredit.Ok);
                }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    await _pageDialogService.DisplayAlertAsync(Resources.MobilKredit.Information,
                        Resources.MobilKredit.CalenderSucees, Resources.MobilKredit.Ok);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        public DelegateCommand AddToCalendarCommand { get; set; }

        public DelegateCommand OrderCommand { get; }

        public DelegateCommand ChangeCanteenCommand { get; }

        public DelegateCommand ChangeMealAltCommand { get; }

        public IGlobalInformation GlobalInfo
        {
            get => _globalInfo;
            set => SetProperty(ref _globalInfo, value);
        }

        public string OrderButtonText
        {
            get => _orderButtonText;
            set => SetProperty(ref _orderButtonText, value);
        }

        public MenuItem SelectedItemMenu
        {
            get => _selectedItemMenu;
            set => SetProperty(ref _selectedItemMenu, value);
        }

        public OrderItem OrderItem
        {
            get => _orderItem;
            set => SetProperty(ref _orderItem, value, OrderItemParam);
        }

        public string ButtonText
        {
            get => _buttonText;
            set => SetProperty(ref _buttonText, value);
        }

        public ObservableCollection<ListViewDataTemplateSource> OrderItemsListView
        {
            get => _orderItemsListView;
            set => SetProperty(ref _orderItemsListView, value);
        }

        public DateTime DateMin { get; private set; }
        public DateTime DateMax { get; private set; }

        /// <summary>
        /// Every key is optional, but OrderItem must be set by this point: UpdateList ignores null,
        /// yet the switch below reads OrderItem.CancellationMode. When the page is opened from the
        /// orders list, only OrderItem, DateMin and DateMax arrive, so SelectedItemMenu stays null.
        /// </summary>
        public void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey(SelectedItemParam))
            {
                SelectedItemMenu = (MenuItem) parameters[SelectedItemParam];
            }

            if (parameters.ContainsKey(OrderItemParam))
            {
                OrderItem = (OrderItem) parameters[OrderItemParam];
            }

            if (parameters.ContainsKey(DateMinParam))
            {
                DateMin = (DateTime) parameters[DateMinParam];
            }

            if (parameters.ContainsKey(DateMaxParam))
            {
                DateMax = (DateTime) parameters[DateMaxParam];
            }

            UpdateList(OrderItem);

            // Each label matches the action Order performs for the same mode, and an undefined
            // enum value throws.
            switch (OrderItem.CancellationMode)
            {
                case OrderCancellationMode.Cancel:
                    ButtonText = Resources.MobilKredit.CancelOrder;
                    break;
                // None leaves ButtonText unset, so no cancel or exchange label is shown for
                // such orders.
                case OrderCancellationMode.None:
                    break;
                case OrderCancellationMode.PlaceToExchange:
                    ButtonText = Resources.MobilKredit.AddToExchange;
                    break;
                case OrderCancellationMode.TakeFromExchange:
                    ButtonText = Resources.MobilKredit.TakeFromExchange;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Offers the other options of the same meal kind from the menu for the order's date and
        /// canteen. The user picks one in a dialog, and the server moves the order to it while
        /// keeping the canteen. A null menu ends without any message, a dismissed dialog returns
        /// null and changes nothing, and only network errors are caught.
        /// </summary>
        private async Task ChangeMealAltAsync()
        {
            BeginUpdate();
            try
            {
                // The cast of the canteen id to short is unchecked by default, so the id must fit
                // the short range for the request to name the right canteen.
                var menus = await _viewModelTasksExecutioner.ExecuteTaskWithQueue<DateTime, short, IEnumerable<MenuItem>>(OrderItem.Date.Date,
                    (short) OrderItem.IdCanteen,
                    _operatorService.GetMenuAsync);

                if (menus != null)
                {
                    // Only the order's meal kind is offered, as the change sends just the option's
                    // number; the current option is left out; if nothing else remains, the user
                    // gets a toast instead of an empty dialog.
                    var data = menus.Where(s => s.MealKind == OrderItem.MealKind && s.MealAlt != OrderItem.MealAlt).Select(s => s.MealAltDescription)
                        .ToArray();
                    if (data.Length == 0)
                    {
                        _toastMessageService.LongAlert(Resources.MobilKredit.NoItems);
                        return;
                    }

                    var parameters = await _dialogService.CustomDialog(Resources.MobilKredit.ChangeMeal, data);

                    var result = parameters.GetValue<string>(CustomDialogViewModel.ReturnArgumentParam);
                    if (result != null)
                    {
                        // Single searches the whole fetched menu, not just the filtered meal kind,
                        // so descriptions must be unique across it. A duplicate or missing match
                        // throws InvalidOperationException, which is not caught here.
                        var newItem = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(OrderItem.IdOrder, OrderItem.Date.Date,
                            menus.Single(s => s.MealAltDescription == result).MealAlt,
                            (short) OrderItem.IdCanteen, _operatorService.ChangeAltOrCanteenOfOrderAsync);

                        UpdateList(newItem);
                    }
                }
            }
            catch (NetworkErrorException e)
            {
                _toastMessageService.LongAlert(e.Message);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Takes the server's version of the order and rebuilds the detail list; a null item, for
        /// example from a change that returns nothing, keeps the previous order and list. The price
        /// is red only when the menu item has a price that differs from the order's price. A menu
        /// price of 50 with an order price of 55 gives red, and a null menu price keeps the theme
        /// colour PrimaryTextColor1.
        /// </summary>
        private void UpdateList(OrderItem newItem)
        {
            if (newItem != null)
            {
                OrderItem = newItem;
                var color = ThemeManager.GetColor("PrimaryTextColor1");
                if (OrderItem?.Price != SelectedItemMenu?.Price && SelectedItemMenu?.Price != null)
                {
                    color = Color.FromHex("#e80000");
                }

                // The three command instances go to CreateOrderInfo with the order and the colour.
                // A new collection replaces the old one instead of being edited in place, so
                // bindings see a single property change.
                DelegateCommand[] commands = {AddToCalendarCommand, ChangeMealAltCommand, ChangeCanteenCommand};
                OrderItemsListView =
                    new ObservableCollection<ListViewDataTemplateSource>(
                        _lwItemSourceService.CreateOrderInfo(OrderItem, color, commands));
            }
        }

        /// <summary>
        /// Lists the canteens the server offers for this order and date, leaving out the current
        /// one, and moves the order to the picked canteen while keeping its meal option. An empty
        /// remainder gives a NoItems toast and no dialog, and a dismissed dialog changes nothing.
        /// </summary>
        private async Task ChangeCanteenAsync()
        {
            BeginUpdate();
            try
            {
                var canteens =
                    await _viewModelTasksExecutioner.ExecuteTaskWithQueue(OrderItem.Date.Date, OrderItem.IdOrder,
                        _operatorService.GetCanteensByOrderId);

                if (canteens != null)
                {
                    var data = canteens.Where(s => s.IdCanteen != OrderItem.IdCanteen).Select(s => s.CanteenDescription)
                        .ToArray();
                    if (data.Length == 0)
                    {
                        _toastMessageService.LongAlert(Resources.MobilKredit.NoItems);
                        return;
                    }

                    var parameters = await _dialogService.CustomDialog(Resources.MobilKredit.ChangeCanteen, data);

                    var result = parameters.GetValue<string>(CustomDialogViewModel.ReturnArgumentParam);
                    if (result != null)
                    {
                        // Canteen descriptions must be unique in the fetched list, because Single
                        // throws on a duplicate or missing description and that exception is not
                        // caught here.
                        var newItem = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(OrderItem.IdOrder,
                            OrderItem.Date.Date, OrderItem.MealAlt,
                            canteens.Single(s => s.CanteenDescription == result).IdCanteen,
                            _operatorService.ChangeAltOrCanteenOfOrderAsync);

                        UpdateList(newItem);
                    }
                }
            }
            catch (NetworkErrorException e)
            {
                _toastMessageService.LongAlert(e.Message);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// The tasks executioner belongs to this view model and is disposed with it, after the base
        /// clean-up.
        /// </summary>
        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }
    }
}
