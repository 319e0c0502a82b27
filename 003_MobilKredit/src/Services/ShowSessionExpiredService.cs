/*
 * Handles an expired session: shows the exception's message in an alert, clears the current user
 * and resets navigation to the login page, passing along the current operator.
 */
using System.Threading.Tasks;
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Resources;
using Prism.Navigation;
using Prism.Services;

namespace MobilKredit.Services
{
    public class ShowSessionExpiredService
    {
        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private readonly IGlobalInformation _globalInformation;

        public ShowSessionExpiredService(INavigationService navigationService, IPageDialogService pageDialogService,
            IGlobalInformation globalInformation)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _globalInformation = globalInformation;
        }

        public async Task ShowSessionExpiredDialog(SessionUserNotLoggedInException ex)
        {
            // When the current navigation path already contains the login page, nothing happens,
            // so expiry errors raised there don't stack alerts or navigations.
            if (_navigationService.GetNavigationUriPath().Contains("NavigationPage/LoginPage"))
            {
                return;
            }

            await _pageDialogService.DisplayAlertAsync(Resources.MobilKredit.Login, ex.Message, Resources.MobilKredit.Ok);


            // The login page receives the stored operator and OtherUser = false. The user is
            // cleared before navigating, and the leading slash makes Prism replace the whole
            // navigation stack.
            var parameters = new NavigationParameters();
            parameters.Add("Operator", _globalInformation.Operator);
            parameters.Add("OtherUser", false);

            _globalInformation.User = null;
            await _navigationService.NavigateAsync("/NavigationPage/LoginPage", parameters);
        }
    }
}
