using Prism.Commands;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Essentials = Xamarin.Essentials;

namespace MobilKredit.Views
{
    public partial class OrdersPage : ContentPage
    {
    }
}
