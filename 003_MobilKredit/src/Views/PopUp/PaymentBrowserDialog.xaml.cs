/*
 * Code-behind for a dialog view whose constructor only loads its compiled XAML layout.
 */
using Prism.Services.Dialogs.Xaml;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views.PopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentBrowserDialog
    {
		public PaymentBrowserDialog()
        {
            InitializeComponent();
        }
    }
}
