using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccommodationReceivablesPage : ContentPage
    {
    }
}
