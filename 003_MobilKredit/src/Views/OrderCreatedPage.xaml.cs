/*
 * Code-behind for a page that, each time it appears, removes the first MenuInfoPage from the
 * navigation stack.
 */
using MobilKredit.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderCreatedPage : ContentPage
    {
        public OrderCreatedPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates listView.
            PlatformParam.Droid(listView);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Navigation.NavigationStack.Count > 0)
            {
                foreach (var item in Navigation.NavigationStack)
                    if (item is MenuInfoPage page)
                    {
                        Navigation.RemovePage(page);
                        // Stops after the first match, so each appearance removes at most one
                        // MenuInfoPage.
                        break;
                    }
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }
    }
}
