/*
 * Xamarin.Forms page code-behind; its content is built entirely from the paired XAML.
 */
using Xamarin.Forms;

namespace MobilKredit.Views
{
    public partial class GdprPage : ContentPage
    {
        public GdprPage()
        {
            InitializeComponent();
        }
    }
}
