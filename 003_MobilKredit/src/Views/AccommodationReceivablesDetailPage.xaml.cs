/*
 * A Xamarin.Forms page whose layout comes entirely from its XAML markup, compiled at build time.
 */
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccommodationReceivablesDetailPage : ContentPage
    {
        public AccommodationReceivablesDetailPage()
        {
            // Builds the controls declared in XAML; named elements stay unset until this call
            // runs.
            InitializeComponent();
        }
    }
}
