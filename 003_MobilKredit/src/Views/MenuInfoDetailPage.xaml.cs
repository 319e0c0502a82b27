/*
 * Xamarin.Forms content page whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuInfoDetailPage : ContentPage
    {
        public MenuInfoDetailPage()
        {
            // Builds the XAML-defined controls.
            InitializeComponent();
        }
    }
}
