using MobilKredit.Extensions;

namespace MobilKredit.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class OrdersPage : ContentPage
    {
    }
}
