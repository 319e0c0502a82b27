/*
 * A popup page from the Rg.Plugins.Popup library whose constructor loads its XAML-defined layout.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views.PopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomPupUpPage : PopupPage
    {
        public CustomPupUpPage()
        {
            // This builds the controls declared in the paired XAML, so they exist only after this
            // call.
            InitializeComponent();
        }
    }
}
