/*
 * Xamarin.Forms page whose layout comes from its compiled XAML; the code adds no behavior.
 */
using MobilKredit.Extensions;
using MobilKredit.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherProviderPage : ContentPage
    {
        public OtherProviderPage()
        {
            // Builds the controls declared in the paired XAML.
            InitializeComponent();
        }
    }
}
