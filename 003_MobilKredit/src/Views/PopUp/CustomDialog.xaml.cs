/*
 * Code-behind for a Frame laid out in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views.PopUp
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CustomDialog : Frame
	{
		public CustomDialog ()
		{
			// Builds the XAML-declared child content.
			InitializeComponent();
		}
	}
}
