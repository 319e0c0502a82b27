/*
 * Sets up a Xamarin.Forms page whose receivables list draws its rows from a template object that
 * holds this page.
 */
using Xamarin.Forms;

namespace MobilKredit.Views
{
    public partial class AccommodationReceivablesPage : ContentPage
    {
        public AccommodationReceivablesPage()
        {
            InitializeComponent();
            // This runs after InitializeComponent, which creates ReceivablesList; the list calls
            // LoadDataTemplate to build each row's content.
            ReceivablesList.ItemTemplate = new DataTemplate(new ReceivableItemTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
        }

        private sealed partial class ReceivableItemTemplate { internal object[] parentValues; }
    }
}
