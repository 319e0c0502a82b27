/*
 * Builds a page whose orders list takes its group-header and item templates from code.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Essentials = Xamarin.Essentials;

namespace MobilKredit.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OrdersPage : ContentPage
	{
		public OrdersPage()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which sets OrdersList, and overrides any XAML
			// templates.
			OrdersList.GroupHeaderTemplate = CreateGroupHeaderTemplate();
			OrdersList.ItemTemplate = CreateOrderItemTemplate();
		}
	}
}
