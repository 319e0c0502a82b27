using MobilKredit.Extensions;
using MobilKredit.ViewModels;
using Xamarin.Forms;

namespace MobilKredit.Views
{
    public partial class AccommodationReceivablesPage : ContentPage
    {
        /// <summary>
        /// Binding context comes from Prism autowiring declared in the XAML.
        /// </summary>
        public AccommodationReceivablesPage()
        {
            // Must run first so named XAML elements and bindings exist.
            InitializeComponent();
        }
    }
}
