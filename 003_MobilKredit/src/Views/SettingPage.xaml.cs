using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views\\SettingPage.xaml")]
    public partial class SettingPage : ContentPage
    {
        /// <summary>
        /// The page is built in code (SettingPage.Layout.xaml.cs); this class only wires it.
        /// </summary>
        public SettingPage()
        {
			// Must run first so the named elements exist.
			InitializeComponent();
        }
    }
}
