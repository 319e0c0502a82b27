/*
 * Builds a XAML-compiled page, then passes its list view to a platform-specific helper.
 */
using MobilKredit.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class HistoryInfoPage : ContentPage
  {
    public HistoryInfoPage()
    {
      InitializeComponent();

      // Runs after InitializeComponent, which sets listView from the XAML.
      PlatformParam.Droid(listView);
    }
  }
}
