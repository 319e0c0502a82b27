using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("Views\\SettingPage.xaml")]
    public partial class SettingPage : ContentPage
    {
        /// <summary>
        /// Page layout comes from the compiled SettingPage.xaml; this class only wires it.
        /// </summary>
        public SettingPage()
        {
			// Must run first so named elements from the XAML exist.
			InitializeComponent();
        }
    }
}
