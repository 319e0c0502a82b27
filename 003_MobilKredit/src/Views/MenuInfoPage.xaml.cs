/*
 * Builds the XAML-defined page, then passes its list view to PlatformParam.Droid.
 */
using MobilKredit.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuInfoPage : ContentPage
    {
        public MenuInfoPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates listView from the XAML.
            PlatformParam.Droid(listView);
        }
    }
}
