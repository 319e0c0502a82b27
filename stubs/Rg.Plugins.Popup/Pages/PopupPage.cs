// Stand-in for Rg.Plugins.Popup's PopupPage: a content page shown over the current page.
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>
    /// A content page that is not pushed on a navigation stack but shown over the current page
    /// through PopupNavigation. Back is left to the activity, which closes the popup.
    /// </summary>
    public class PopupPage : ContentPage
    {
        protected override bool OnBackButtonPressed() => false;
    }
}
