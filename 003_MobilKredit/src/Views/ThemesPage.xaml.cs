/*
 * Code-behind for a Xamarin.Forms page with compiled XAML; constructing it only builds the markup.
 */
using MobilKredit.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThemesPage : ContentPage
    {
        public ThemesPage() 
        {
            // Builds the XAML-declared elements; named controls stay null until this call runs.
            InitializeComponent();
        }
    }
}
