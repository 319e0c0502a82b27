/*
 * Code-behind for a page whose layout comes from its XAML, compiled at build time; it only loads
 * that markup.
 */
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HowToLoginPage : ContentPage
    {
        public HowToLoginPage()
        {
            InitializeComponent();
        }
    }
}
