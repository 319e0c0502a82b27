/*
 * Shows the user's current GDPR consent state and opens the consent page in grant or detail mode.
 * Each time the page is navigated to, RefreshAsync loads the permission and the GDPR model through
 * the task executor and fills the texts; a network failure leaves a message and a retry button.
 * Both navigation commands pass the loaded GdprPermission to GdprApprovPage, and only the detail
 * command adds IsDetailPageParameter, which switches that page to its revoke mode.
 */
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Services;
using MobilKredit.Services.Gdpr;
using MobilKredit.Views;
using Prism.Commands;
using Prism.Navigation;
using System.Threading;
using System.Threading.Tasks;

namespace MobilKredit.ViewModels
{
    public class GdprPageViewModel : ViewModelBase, INavigatedAware
    {
        #region Privates

        private readonly GdprService _gdprService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private readonly IToastMessageService _toastMessageService;
        private GdprModel _gdprInfo;
        private GdprPermissionModel _gdprPermission;
        private bool _showDetail;
        private string _gdprTitleTimeProcessingInfo;
        private bool _isRetryButtonVisible;
        #endregion

        public GdprPageViewModel(INavigationService navigationService, GdprService gdprService, ViewModelTasksExecutioner viewModelTasksExecutioner, IToastMessageService toastMessageService)
            : base(navigationService)
        {
            _gdprService = gdprService;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _toastMessageService = toastMessageService;
            // Both navigation commands are disabled while IsBusy is true.
            SendGdprPermissionCommand = new DelegateCommand(async () => await SendGdprPermissions(navigationService), () => !IsBusy);

            ShowGdprDetailCommand = new DelegateCommand(async () => await ShowGdprDetail(navigationService), () => !IsBusy);
            RefreshCommand = new DelegateCommand(async () => await RefreshAsync());

        }

        #region Command

        public DelegateCommand SendGdprPermissionCommand { get; }

        public DelegateCommand ShowGdprDetailCommand { get; }
        public DelegateCommand RefreshCommand { get; }
        #endregion

        #region Properties

        public GdprPermissionModel GdprPermission
        {
            get => _gdprPermission;
            set => SetProperty(ref _gdprPermission, value);
        }

        public GdprModel GdprInfo
        {
            get => _gdprInfo;
            set => SetProperty(ref _gdprInfo, value);
        }
        public bool ShowDetail
        {
            get => _showDetail;
            set => SetProperty(ref _showDetail, value);
        }
        public string GdprTitleTimeProcessingInfo
        {
            get => _gdprTitleTimeProcessingInfo;
            private set => SetProperty(ref _gdprTitleTimeProcessingInfo, value);
        }
        public bool IsRetryButtonVisible { get => _isRetryButtonVisible; private set => SetProperty(ref _isRetryButtonVisible, value); }

        #endregion

        #region Methods

        public void OnNavigatedFrom(INavigationParameters parameters)
        {

        }

        /// <summary>
        /// Runs on every arrival, including the return from GdprApprovPage, so the state shown
        /// reflects any change made there.
        /// </summary>
        public async void OnNavigatedTo(INavigationParameters parameters)
        {
             await RefreshAsync();
        }

        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }
        /// <summary>
        /// The value true is passed, but GdprApprovPageViewModel only checks that the key exists.
        /// </summary>
        private async Task ShowGdprDetail(INavigationService navigationService)
        {
            BeginUpdate();

            var param = new NavigationParameters()
            {
                { GdprApprovPageViewModel.IsDetailPageParameter, true },
                {  GdprApprovPageViewModel.GdprPermissionParameter,GdprPermission }
            };
            await navigationService.NavigateAsync(nameof(GdprApprovPage), param);


            EndUpdate();
        }

        /// <summary>
        /// Without IsDetailPageParameter the approval page opens in grant mode.
        /// </summary>
        private async Task SendGdprPermissions(INavigationService navigationService)
        {
            BeginUpdate();

            NavigationParameters param = new NavigationParameters()
            {
                {  GdprApprovPageViewModel.GdprPermissionParameter,GdprPermission }
            };

            await navigationService.NavigateAsync(nameof(GdprApprovPage), param);

            EndUpdate();
        }

        /// <summary>
        /// The permission must be loaded before the texts: ShowDetail comes from whether it carries
        /// a time stamp, and the title puts its ExpirationMonths first, e.g. 6 gives "6 " plus the
        /// localized text. InformationText is cleared only after the whole delegate completes.
        /// </summary>
        private async Task RefreshAsync()
        {
            BeginUpdate();

            try
            {
                await _viewModelTasksExecutioner.ExecuteTaskWithQueue(async (CancellationToken token) =>
                {
                    GdprPermission = await _gdprService.GetGdprPermissionAsync(token);
                    ShowDetail = GdprPermission.TimeStamp.HasValue;
                    GdprInfo = await _gdprService.GetGdprModelAsync(token);
                    GdprTitleTimeProcessingInfo = GdprPermission.ExpirationMonths.ToString() + " " + MobilKredit.Resources.MobilKredit.GdprTitleTimeProcessingInfo;
                });

                // A successful load removes any earlier error text.
                InformationText = string.Empty;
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
        #endregion
    }
}
