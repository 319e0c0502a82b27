using MobilKredit.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GdprApprovPage : ContentPage
    {
    }
}
