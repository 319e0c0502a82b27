using MobilKredit.Extensions;

namespace MobilKredit.Views
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrdersPage : ContentPage
    {
        /// <summary>
        /// Page has no code-behind logic; the view model is autowired by Prism from the XAML.
        /// </summary>
        public OrdersPage ()
        {
            InitializeComponent();
        }
    }
}
