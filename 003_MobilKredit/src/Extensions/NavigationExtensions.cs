/*
 * Extension methods that pack popup and dialog arguments into Prism parameter collections and open
 * the view by its registered name.
 */
using System;
using System.Threading.Tasks;
using MobilKredit.ViewModels.PopUp;
using Prism.Navigation;
using Prism.Services.Dialogs;

namespace MobilKredit.Extensions
{
    public static class NavigationExtensions
    {
        /// <summary>
        /// Prida parametre pre popup
        /// </summary>
        public static async Task CustomPopUp(this INavigationService navigation, string[] data, string returnParameter, int rowHeight = -1, string title = null, int height = 350, int width = 300, int padding = 30)
        {
            // The keys are plain strings, so the receiving side must read them with the same
            // spelling. A rowHeight of -1 and a null title are defaults that are passed through
            // unchanged.
            INavigationParameters parameters = new NavigationParameters
            {
                {"DataParam", data},
                {"TitleParam", title},
                {"HeightParam", height},
                {"WidthParam", width},
                {"PaddingParam", padding},
                {"RowHeightParam", rowHeight},
                {"ReturnValue", returnParameter }
            };

            await navigation.NavigateAsync("CustomPupUpPage", parameters);
        }

        public static async Task<IDialogParameters> CustomDialog(this IDialogService dialogService, string title, params string[] data)
        {
            IDialogParameters parameters = new DialogParameters
            {
                {CustomDialogViewModel.DataArgumentParam, data},
                {CustomDialogViewModel.TitleArgumentParam, title}
            };

            // Waits until the dialog closes, then returns only the parameters it closed with, so
            // callers read the result from those.
            var result = await dialogService.ShowDialogAsync(nameof(MobilKredit.Views.PopUp.CustomDialog), parameters);

            return result.Parameters;
        }
    }
}
