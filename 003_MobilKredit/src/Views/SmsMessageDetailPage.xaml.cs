/*
 * Code-behind of the message detail page; the constructor only loads its layout, compiled with the
 * app.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SmsMessageDetailPage : ContentPage
    {
        public SmsMessageDetailPage()
        {
            InitializeComponent();
        }
    }
}
