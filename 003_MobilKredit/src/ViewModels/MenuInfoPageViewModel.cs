/*
 * Shows one menu item on a page. InitializeAsync reads the item, date and canteen from navigation
 * parameters, decides whether ordering is allowed, and may download the meal picture before
 * building the list view source. The detail and photo commands are handed into that list and open
 * other pages with the selected item. The order command submits an order through the queued task
 * executor and opens a confirmation page. Every command reads SelectedItemMenu, which is set only
 * in InitializeAsync when the MenuItem parameter is present.
 */
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Models.ListViewModels;
using MobilKredit.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using MenuItem = MobilKredit.Models.MenuItem;

namespace MobilKredit.ViewModels
{
    public class MenuInfoPageViewModel : ViewModelBase, IInitializeAsync
    {
        /// <summary>
        /// Keys the calling page must use in the navigation parameters so that InitializeAsync can
        /// find these values.
        /// </summary>
        public const string MenuItemParam = "MenuItem";
        public const string DateParam = "DateParam";
        public const string CanteenParam = "CanteenParam";

        /// <summary>
        /// Upper bound for the image width requested from the server. For example, a width of 1440
        /// is capped to 1024.
        /// </summary>
        private const int MAX_SIZE_ICON = 1024;
        private OperatorService _operatorService;

        private IPageDialogService _dialogService;

        private ListViewItemsSourceService _lwItemSourceService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private readonly IToastMessageService _toastMessageService;

        private IGlobalInformation _globalInfo;

        private DateTime _menuDate;

        private Canteen _canteen;

        private MenuItem _selectedItemMenu;

        private bool _canOrderMeal;

        private System.Collections.Generic.List<ListViewDataTemplateSource> _menuItemInfoListView;

        private bool _orderingMeal;

        private readonly MenuService _menuService;

        public MenuInfoPageViewModel(OperatorService operatorService,
                                     IPageDialogService dialogService,
                                     INavigationService navigationService,
                                     UserInfoService userInfoService,
                                     IGlobalInformation globalInfo,
                                     MenuService menuService,
                                     ListViewItemsSourceService lwItemSourceService,
                                     ViewModelTasksExecutioner viewModelTasksExecutioner,
                                     IToastMessageService toastMessageService)
                                      : base(navigationService)
        {
            _menuService = menuService;

            _lwItemSourceService = lwItemSourceService;

            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _toastMessageService = toastMessageService;

            GlobalInfo = globalInfo;
            _operatorService = operatorService;
            _dialogService = dialogService;

            // DelegateCommand takes a plain action, so these async lambdas return to the caller
            // before the navigation or the order call has finished.
            OrderMealCommand = new DelegateCommand(async () => await OrderMeal());
            LoadPhotoCommand = new DelegateCommand(async () => await LoadPhoto());
            MenuDetailLoadCommand = new DelegateCommand(async () => await MenuDetailLoad());
        }

        public DelegateCommand MenuDetailLoadCommand { get; set; }

        public DelegateCommand LoadPhotoCommand { get; set; }

        public DelegateCommand OrderMealCommand { get; }

        public IGlobalInformation GlobalInfo { get => _globalInfo; set => SetProperty(ref _globalInfo, value); }

        public DateTime MenuDate { get => _menuDate; set => SetProperty(ref _menuDate, value); }

        public Canteen Canteen { get => _canteen; set => SetProperty(ref _canteen, value); }

        public MenuItem SelectedItemMenu
        {
            get => _selectedItemMenu; set => SetProperty(ref _selectedItemMenu, value);
        }

        public bool CanOrderMeal
        {
            get => _canOrderMeal;
            set => SetProperty(ref _canOrderMeal, value);
        }

        public bool OrderingMeal
        {
            get => _orderingMeal;
            set => SetProperty(ref _orderingMeal, value);
        }

        public System.Collections.Generic.List<ListViewDataTemplateSource>
            MenuItemInfoListView
        {
            get
            {
                return _menuItemInfoListView;
            }

            set
            {
                SetProperty(ref _menuItemInfoListView, value);
            }
        }


        public async Task InitializeAsync(INavigationParameters parameters)
        {
            if (parameters.ContainsKey(MenuItemParam))
            {
                SelectedItemMenu = (MenuItem)parameters[MenuItemParam];

                // Ordering is allowed only when the item carries no unorderable message. If no
                // MenuItem parameter is passed, CanOrderMeal keeps its default of false.
                CanOrderMeal = SelectedItemMenu.UnorderableMessage != null ? false : true;
            }
            if (parameters.ContainsKey(DateParam))
            {
                MenuDate = (DateTime)parameters[DateParam];
            }

            if (parameters.ContainsKey(CanteenParam))
            {
                Canteen = (Canteen)parameters[CanteenParam];
            }

            // A system-wide ban overrides whatever the item allowed.
            if (GlobalInfo.SystemSettings.CanNotOrder)
            {
                CanOrderMeal = false;
            }

            ImageSource source = null;
            // This dereferences SelectedItemMenu, so it expects the MenuItem parameter to have
            // been supplied.
            if (GlobalInfo.User.ShowImage && SelectedItemMenu.CanShowMealPicture)
            {
                // This writes the capped value back to the shared App.ScreenWidth, so later
                // readers see it too.
                if (App.ScreenWidth > MAX_SIZE_ICON)
                {
                    App.ScreenWidth = MAX_SIZE_ICON;
                }

                BeginUpdate();

                // Old loading is ended through the queue service before a fresh token source is
                // taken for this download.
                await _viewModelTasksExecutioner.ViewModelsCancellationTokensQueueService.TerminateOldLoading();

                var cts = await _viewModelTasksExecutioner.ViewModelsCancellationTokensQueueService.CreateTokenSource();

                try
                {
                    var streamImage = await _operatorService.GetMenuImageAsync(SelectedItemMenu.IdMenuItem,
                                                                               cts.Token,
                                                                               App.ScreenWidth,
                                                                               0);

                    // The factory builds a new MemoryStream over the same bytes each time the
                    // image source is read.
                    if (streamImage != null)
                        source = ImageSource.FromStream(() => new System.IO.MemoryStream(streamImage));
                }
                catch(NetworkErrorException ex)
                {
                    _toastMessageService.LongAlert(ex.Message);
                }
                finally
                {
                    // The token source is released and the update state is closed whether or not
                    // the download failed.
                    cts.Dispose();
                    EndUpdate();
                }

            }

            // The detail and photo commands are passed in this order to the list builder.
            var commands = new DelegateCommand[] { MenuDetailLoadCommand, LoadPhotoCommand };

            // The list is built even when no picture was loaded, in which case source is null.
            MenuItemInfoListView = _lwItemSourceService.CreateMenuInfo(SelectedItemMenu,
                                                                       Canteen,
                                                                       MenuDate,
                                                                       source,
                                                                       commands);
        }

        protected override void DestroyInt()
        {
            base.DestroyInt();

            // The task executor is disposed together with the page, after the base cleanup.
            _viewModelTasksExecutioner.Dispose();
        }



        private async Task MenuDetailLoad()
        {
            // The detail and image pages both receive the item under the "MenuParam" key.
            var parameters = new NavigationParameters
            {
                {"MenuParam", SelectedItemMenu }
            };

            await NavigationService.NavigateAsync("MenuInfoDetailPage", parameters);
        }

        private async Task LoadPhoto()
        {
            var parameters = new NavigationParameters
            {
                {"MenuParam", SelectedItemMenu }
            };

            await NavigationService.NavigateAsync("MenuInfoImagePage", parameters);
        }

        private async Task OrderMeal()
        {
            BeginUpdate();

            try
            {
                // The executor runs InsertOrderAsync with the item id through its queue.
                var order = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(SelectedItemMenu.IdMenuItem,
                                                                                  _operatorService.InsertOrderAsync);

                // A null order produces no navigation and no message.
                if (order != null)
                {
                    var param = new NavigationParameters();

                    param.Add("SelectedItem", SelectedItemMenu);
                    param.Add("OrderItem", order);

                    // The confirmation page receives both the menu item and the created order.
                    await NavigationService.NavigateAsync("OrderCreatedPage", param);
                }
            }  
            catch(NetworkErrorException ex)
            {
                _toastMessageService.LongAlert(ex.Message);
            }
            catch (Exceptions.DeleteInsertOrderException ex)
            {
                _toastMessageService.LongAlert(ex.Message);
            }
            finally
            {
                // EndUpdate runs on every path, so the update started at the top is always closed.
                EndUpdate();
            }
        }
    }
}
