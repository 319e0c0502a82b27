using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
	public partial class SettingPage : ContentPage
	{
	}
}
