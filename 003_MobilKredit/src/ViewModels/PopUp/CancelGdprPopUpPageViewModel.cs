/*
 * View model for a popup that revokes the GDPR permission. AcceptCommand snapshots the
 * EndNutrition checkbox and runs GdprService.CancelPermissionAsync with it through the
 * ViewModelTasksExecutioner queue. It then logs an analytics event, shows the outcome in an alert
 * and navigates back, while CloseCommand only navigates back. BeginUpdate and EndUpdate bracket
 * the work, so IsBusy stays true until the alert is dismissed and the navigation finishes.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using MobilKredit.Exceptions;
using MobilKredit.Services;
using MobilKredit.Services.Gdpr;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace MobilKredit.ViewModels.PopUp
{
    using Resources = MobilKredit.Resources.MobilKredit;

    public class CancelGdprPopUpPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Added with the value true after any accept that reaches the alert, whether or not the
        /// revocation succeeded.
        /// </summary>
        public const string BackToGDPRPageParameter = "BackToRootGDPRParameter";
        private bool _endNutrition;
        private readonly IToastMessageService _toastMessageService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;


        public CancelGdprPopUpPageViewModel(
            INavigationService navigationService,
            GdprService gdprService,
            IToastMessageService toastMessageService,
            IPageDialogService dialogService,
            ViewModelTasksExecutioner viewModelTasksExecutioner)
            : base(navigationService)
        {
            _toastMessageService = toastMessageService;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;

            AcceptCommand = new DelegateCommand(async () =>
            {
                await Accept(gdprService, dialogService);
            });

            CloseCommand = new DelegateCommand(async () =>
            {
                await NavigationService.GoBackAsync();
            });
        }

        private async Task Accept(GdprService gdprService, IPageDialogService dialogService)
        {
            BeginUpdate();
            try
            {
                var endNutrition = EndNutrition;
                var result = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(endNutrition, gdprService.CancelPermissionAsync);
                // Tracking reports the value that was sent, even if the checkbox changed since.
                if (endNutrition)
                    Analytics.TrackEvent("Gdpr-Cancel_WithEndNutririon");
                else
                    Analytics.TrackEvent("Gdpr-Cancel");

                // The executioner's boolean result only picks the alert text; the navigation back
                // happens in both cases.
                var message = result ? Resources.GdprPermisonSuccessRevoked : Resources.GdprPermisonUnsuccessRevoked;
               
                    await dialogService.DisplayAlertAsync(Resources.Information, message, Resources.Cancel);
                    var param = new NavigationParameters();
                    param.Add(BackToGDPRPageParameter, true);
                    await NavigationService.GoBackAsync(param);
                

            }
            catch (NetworkErrorException )
            {
                // Only NetworkErrorException is caught here: a toast is shown and the popup stays
                // open, and other exceptions are not caught by Accept.
                _toastMessageService.LongAlert(Resources.OperationCanceledMessage);
            }
            finally
            {
                // Runs on success and on failure, so the busy counter raised by BeginUpdate
                // returns to its earlier value.
                EndUpdate();
            }
        }

        public bool EndNutrition
        {
            get => _endNutrition;
            set => SetProperty(ref _endNutrition, value);
        }

        public DelegateCommand AcceptCommand { get; }

        public DelegateCommand CloseCommand { get; }

        protected override void DestroyInt()
        {
            base.DestroyInt();
            // The executioner is disposed together with the view model, after the base clean-up.
            _viewModelTasksExecutioner.Dispose();
        }
    }
}
