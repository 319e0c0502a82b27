/*
 * Shows the GDPR consent text either for granting consent or, when opened as a detail page, for
 * reviewing and revoking it. Initialize picks the mode from the navigation parameters, applies the
 * system setting that can forbid revoking, and fills the expiry, time and owner texts from the
 * GdprPermissionModel passed in. Granting asks for confirmation, saves through GdprService via the
 * task executor, reports the outcome and returns to the settings page; revoking opens a pop-up
 * page.
 */
using Microsoft.AppCenter.Analytics;
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Services;
using MobilKredit.Services.Gdpr;
using MobilKredit.Views;
using MobilKredit.Views.PopUp;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Threading.Tasks;

namespace MobilKredit.ViewModels
{
    public class GdprApprovPageViewModel : ViewModelBase, INavigationAware, IInitialize
    {

        #region Privates

        private readonly IPageDialogService _dialogService;
        private readonly IToastMessageService _toastMessageService;
        private readonly GdprService _gdprService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private GdprModel _gdprInfo;
        private bool _canCancelGdpr;
        private string _gdprTitleTimeProcessingInfo;
        private bool _canSetGdpr;
        #endregion


        public GdprApprovPageViewModel(IPageDialogService dialogService, INavigationService navigationService, IToastMessageService toastMessageService,
            IGlobalInformation globalInfo, GdprService gdprService, ViewModelTasksExecutioner viewModelTasksExecutioner) : base(navigationService)
        {
            _dialogService = dialogService;
            _toastMessageService = toastMessageService;
            GlobalInfo = globalInfo;
            _gdprService = gdprService;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            SendGdprPermission = new DelegateCommand(async () => await SendGdprPermissions());
            // Revoking here only opens the pop-up page.
            CancelGdprPermission = new DelegateCommand(async () =>
            {
                await NavigationService.NavigateAsync(nameof(CancelGdprPopUpPage));
            });
        }

        #region Command

        public DelegateCommand SendGdprPermission { get; }

        public DelegateCommand CancelGdprPermission { get; }

        #endregion

        #region Properties

        public GdprPermissionModel GdprPermission
        {
            get => _gdprPermission;
            set => SetProperty(ref _gdprPermission, value);
        }

        public string GdprTitleTimeProcessingInfo
        {
            get => _gdprTitleTimeProcessingInfo;
            private set => SetProperty(ref _gdprTitleTimeProcessingInfo, value);
        }

        public GdprModel GdprInfo
        {
            get => _gdprInfo;
            private set => SetProperty(ref _gdprInfo, value);
        }


        public bool CanCancelGdpr
        {
            get => _canCancelGdpr;
            private set => SetProperty(ref _canCancelGdpr, value);
        }

        public bool CanSetGdpr
        {
            get => _canSetGdpr;
             private set => SetProperty(ref _canSetGdpr, value);
        }

        public string TimePrint
        {
            get => _timePrint;
            private set => SetProperty(ref _timePrint, value);
        }

        public string OwnerPrint
        {
            get => _ownerPrint;
            private set => SetProperty(ref _ownerPrint, value);
        }
        /// <summary>
        /// Supplied by the constructor and read in Initialize for the GDPR settings and the date
        /// format.
        /// </summary>
        public IGlobalInformation GlobalInfo { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Keys read in Initialize; GdprPageViewModel sets them when it opens this page.
        /// </summary>
        public const string IsDetailPageParameter = "IsDetailPageParameter";
        public const string GdprPermissionParameter = "GdprPermissionParameter";

        private GdprPermissionModel _gdprPermission;
        private string _timePrint;
        private string _ownerPrint;

        public void Initialize(INavigationParameters parameters)
        {
            // Only the key's presence matters, not its value: the detail page lets the user revoke
            // but not grant, any other entry the reverse.
            if (parameters.ContainsKey(IsDetailPageParameter))
            {
                CanCancelGdpr = true;
                CanSetGdpr = false;
            }
            else
            {
                CanCancelGdpr = false;
                CanSetGdpr = true;
            }

            // The system setting overrides the detail mode, so revoking can be turned off even on
            // the detail page.
            if (GlobalInfo.SystemSettings.GdprSettings.DisabledRevoke)
            {
                CanCancelGdpr = false;
            }

            // A failed load on the overview passes no permission, and then nothing of it is shown.
            if (parameters.ContainsKey(GdprPermissionParameter) && parameters[GdprPermissionParameter] != null)
            {
                GdprPermission = (GdprPermissionModel)parameters[GdprPermissionParameter];

                // The number of months comes first, e.g. 12 becomes "12 " followed by the
                // localized text.
                GdprTitleTimeProcessingInfo = GdprPermission.ExpirationMonths.ToString() + " " + MobilKredit.Resources.MobilKredit.GdprTitleTimeProcessingInfo;

                // TimePrint stays unset when the permission has no time stamp.
                if (GdprPermission.TimeStamp.HasValue)
                {
                    // App name followed by the time stamp in the current language's date/time
                    // format.
                    TimePrint = $"{MobilKredit.Resources.MobilKredit.MobilKreditName}, {GdprPermission.TimeStamp.Value.ToString(GlobalInfo.Language.DateTimeFormat)}";
                }

                OwnerPrint = $"{MobilKredit.Resources.MobilKredit.GdprElectonicApproval} ({GdprPermission.Owner})";
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            // When this page is returned to with this key, an absolute URI replaces the navigation
            // stack with the main page and the settings page.
            if (parameters.ContainsKey("BackToRootGDPRParameter"))
            {
                await NavigationService.NavigateAsync("/NavigationPage/MainPage/SettingPage");
            }
        }
        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }

        /// <summary>
        /// A declined confirmation ends without any change. After acceptance the save result picks
        /// the success or failure message, the analytics event is sent either way, and the app
        /// moves to the settings page with a rebuilt stack. Network errors are shown as a long
        /// toast; BeginUpdate and EndUpdate stay paired through finally.
        /// </summary>
        private async Task SendGdprPermissions()
        {
            BeginUpdate();

            try
            {
                bool accept = await _dialogService.DisplayAlertAsync(MobilKredit.Resources.MobilKredit.Information, MobilKredit.Resources.MobilKredit.GdprTestInfoPersonalInformation, MobilKredit.Resources.MobilKredit.Ok, MobilKredit.Resources.MobilKredit.Cancel);

                if (accept)
                {
                    bool result = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(_gdprService.AddPermissionAsync);

                    string message = result == true ? MobilKredit.Resources.MobilKredit.GdprPermisonSuccessSaved : MobilKredit.Resources.MobilKredit.GdprPermisonUnsuccessSaved;

                    await _dialogService.DisplayAlertAsync(MobilKredit.Resources.MobilKredit.Information, message, MobilKredit.Resources.MobilKredit.Cancel);

                    Analytics.TrackEvent("Gdpr-Accept");

                    await NavigationService.NavigateAsync("/NavigationPage/MainPage/SettingPage");
                }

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
        #endregion
    }
}
