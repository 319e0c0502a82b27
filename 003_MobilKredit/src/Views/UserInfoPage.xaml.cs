/*
 * Xamarin.Forms page code-behind whose XAML markup is compiled at build time.
 */
using MobilKredit.Extensions;
using Xamarin.Forms.Xaml;


namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserInfoPage
    {
        public UserInfoPage()
        {
            // Creates the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
