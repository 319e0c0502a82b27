/*
 * Code-behind for a XAML page that adds no behavior of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PaymentPage : ContentPage
	{
		public PaymentPage ()
		{
			// Builds the controls declared in XAML; without it the page stays blank.
			InitializeComponent();
		}
	}
}
