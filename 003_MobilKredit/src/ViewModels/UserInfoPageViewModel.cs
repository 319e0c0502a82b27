/*
 * Loads and shows the user info page. Every arrival on the page, and every RefreshCommand, runs
 * Refresh through the queued executioner. Refresh fetches the user info, stores it in the shared
 * IGlobalInformation, builds the info rows and then loads all SMS messages. Tapping a message
 * opens its detail page, and the recharge command, which is passed into the info rows, opens the
 * payment page. A network failure turns into InformationText plus a visible retry button.
 */
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Models.ListViewModels;
using MobilKredit.Services;


using Prism.Commands;
using Prism.Navigation;

using Prism.Services;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Resources = MobilKredit.Resources.MobilKredit;

namespace MobilKredit.ViewModels
{
    public class UserInfoPageViewModel : ViewModelBase, INavigationAware
    {
        private IGlobalInformation _globalInfo;
        
        private ListViewItemsSourceService _lwItemSourceService;
 



        private readonly UserInfoService _userInfoService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private readonly IToastMessageService _toastMessageService;
        private readonly OrderingService _orderingService;
        private readonly IDialogService _dialogService;
        private readonly IPageDialogService _pageDialogService;
        private List<ListViewDataTemplateSource> _userInfoListView;
        private readonly SmsMessagesService _smsMessagesService;
        private ObservableCollection<SmsMessages> _smsMessagesData;
        private bool _isRetryButtonVisible;

        public UserInfoPageViewModel(INavigationService navigationService, IGlobalInformation globalInfo, ListViewItemsSourceService lwItemSourceService,
            SmsMessagesService smsMessagesService, UserInfoService userInfoService, ViewModelTasksExecutioner viewModelTasksExecutioner, IToastMessageService toastMessageService, OrderingService orderingService ,IDialogService dialogService , IPageDialogService pageDialogService) : base(navigationService)
        {
            _userInfoService = userInfoService;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _toastMessageService = toastMessageService;
            _orderingService = orderingService;
            _dialogService = dialogService;
            _pageDialogService = pageDialogService;
            _smsMessagesService = smsMessagesService;


            _globalInfo = globalInfo;
              _lwItemSourceService = lwItemSourceService;

            // Each command wraps an async method in an async lambda, so a call starts the work and
            // returns before the work finishes.
            ItemTappedCommand = new DelegateCommand<SmsMessages>(async message => await ItemTapped(message));
            RefreshCommand = new DelegateCommand(async () => await Refresh());
            RechargeAccountCommand = new DelegateCommand(async () => await RechargeAccountAsync());
        }
        public DelegateCommand<SmsMessages> ItemTappedCommand { get; }
        public DelegateCommand RechargeAccountCommand { get; }

        public DelegateCommand RefreshCommand { get; }

        public List<ListViewDataTemplateSource> UserInfoListView
        {
            get => _userInfoListView;
            set => SetProperty(ref _userInfoListView, value);
        }
        public ObservableCollection<SmsMessages> SmsMessagesData
        {
            get => _smsMessagesData;
            set => SetProperty(ref _smsMessagesData, value);
        }

        public bool IsRetryButtonVisible
        {
            get => _isRetryButtonVisible;
            set => SetProperty(ref _isRetryButtonVisible, value);
        }
        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// The interface method returns void, so Refresh is awaited inside an async void handler.
        /// Exceptions other than NetworkErrorException are not caught by Refresh.
        /// </summary>
        public async void OnNavigatedTo(INavigationParameters parameters)
        {

            await Refresh();
        }

        private async Task Refresh()
        {

            BeginUpdate();
            try
            {
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(async token =>
                {
                    // Assigned before CreateUserInfo runs, so the rows and any other reader of the
                    // shared IGlobalInformation see the same fresh user.
                    _globalInfo.User = await _userInfoService.GetUserInfoAsync(token);


                    // RechargeAccountCommand is passed in so that a row built here can trigger the
                    // navigation to PaymentPage.
                    UserInfoListView = _lwItemSourceService.CreateUserInfo(_globalInfo.User, RechargeAccountCommand);


                    _smsMessagesService.FadedOpacityActivated = false;
                    // If this fetch fails after the user info succeeded, UserInfoListView already
                    // shows the new data while SmsMessagesData keeps the old list.
                    SmsMessagesData = await _smsMessagesService.GetAllSmsMessagesAsync(token);
                });
            }
            catch (NetworkErrorException ex)
            {

                // BeginUpdate cleared InformationText, so after a failure it holds only this
                // error's message.
                InformationText = ex.Message;
                IsRetryButtonVisible = true;
            }
            finally
            {
                // Pairs with BeginUpdate, so IsBusy drops back once the refresh ends, whatever the
                // outcome.
                EndUpdate();
            }
        }
        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }

        private async Task ItemTapped(SmsMessages message)
        {
            var param = new NavigationParameters();
            param.Add("SelectedMessageParam", message);
            await NavigationService.NavigateAsync("SmsMessageDetailPage", param);
        }
        private async Task RechargeAccountAsync()
        {
            await NavigationService.NavigateAsync("PaymentPage");
        }
    }
}
