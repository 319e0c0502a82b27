/*
 * Code-behind for a popup page that adds no behavior beyond loading its compiled XAML layout.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views.PopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancelGdprPopUpPage : PopupPage
    {
        public CancelGdprPopUpPage()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
