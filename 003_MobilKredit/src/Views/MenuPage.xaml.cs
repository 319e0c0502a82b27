using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        public MenuPage()
        {
            // Builds the page in code (MenuPage.Layout.xaml.cs); named elements are null before
            // this call.
            InitializeComponent();
        }
    }
}
