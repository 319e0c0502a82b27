using MobilKredit.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    public partial class HistoryPage : ContentPage
    {
    }
}
