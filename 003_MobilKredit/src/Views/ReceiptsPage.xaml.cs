using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    public partial class ReceiptsPage : ContentPage
    {
        /// <summary>
        /// Code-behind for the receipts screen; layout comes from its XAML.
        /// </summary>
        public ReceiptsPage()
        {
            // Must run first so XAML-defined elements exist before any access.
            InitializeComponent();
        }
    }
}
