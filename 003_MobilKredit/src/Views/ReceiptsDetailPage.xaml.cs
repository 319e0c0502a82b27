/*
 * Xamarin.Forms content page whose XAML layout is compiled at build time.
 */
namespace MobilKredit.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReceiptsDetailPage : ContentPage
    {
        public ReceiptsDetailPage()
        {
            // Loads the XAML-declared controls; without this call the page shows nothing.
            this.InitializeComponent();
        }
    }
}
