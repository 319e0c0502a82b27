using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingPage : ContentPage
	{
		/// <summary>
		/// SettingPage
		/// </summary>
		public SettingPage() => InitializeComponent();
	}
}
