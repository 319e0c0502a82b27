/*
 * Code-behind for a Xamarin.Forms login page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            // Loads the controls declared in XAML, and named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
