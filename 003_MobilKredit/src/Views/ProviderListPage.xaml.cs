/*
 * Xamarin.Forms page code-behind whose paired XAML layout is compiled at build time.
 */
namespace MobilKredit.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderListPage : ContentPage
    {
        public ProviderListPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
