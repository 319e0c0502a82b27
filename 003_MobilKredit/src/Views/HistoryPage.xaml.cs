/*
 * Builds the page from compiled XAML, then sets the group header and item templates on
 * HistoryList.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryPage : ContentPage
    {
        public HistoryPage()
        {
            // Must run first, because it creates HistoryList.
            InitializeComponent();
            HistoryList.GroupHeaderTemplate = CreateGroupHeaderTemplate();
            HistoryList.ItemTemplate = LoadDataTemplate();
        }
    }
}
