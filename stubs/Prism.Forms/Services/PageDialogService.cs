// Stand-in for Prism.Forms' IPageDialogService: alerts shown through the page's DisplayAlert.
using System.Threading.Tasks;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);

        /// <summary>
        /// True when the accept button was chosen.
        /// </summary>
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);
    }

    /// <summary>
    /// Shows alerts on its page while that page is shown, else on the page (or popup) on top.
    /// </summary>
    internal class PageDialogService : IPageDialogService
    {
        private readonly Page _page;

        public PageDialogService(Page page)
        {
            _page = page;
        }

        private Page Page => _page != null && PageUtilities.IsShown(_page) ? _page : PageUtilities.GetTopPage();

        public Task DisplayAlertAsync(string title, string message, string cancelButton)
            => Page.DisplayAlert(title, message, cancelButton);

        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
            => Page.DisplayAlert(title, message, acceptButton, cancelButton);
    }
}
