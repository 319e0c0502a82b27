/*
 * Code-behind for a Xamarin.Forms page that adds no logic beyond loading its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuInfoImagePage : ContentPage
    {
        public MenuInfoImagePage()
        {
            // Builds the controls declared in the page's compiled XAML.
            InitializeComponent();
        }
    }
}
