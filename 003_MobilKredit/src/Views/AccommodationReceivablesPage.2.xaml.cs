using MobilKredit.Extensions;
using MobilKredit.ViewModels;
using Xamarin.Forms;

namespace MobilKredit.Views
{
    public partial class AccommodationReceivablesPage : ContentPage
    {
    }
}
