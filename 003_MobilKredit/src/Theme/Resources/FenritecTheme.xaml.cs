/*
 * Code-behind for a XAML resource dictionary compiled ahead of time; the constructor loads its
 * XAML-defined resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Theme.Resources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FenritecTheme : ResourceDictionary
    {
        public FenritecTheme()
        {
            InitializeComponent();
        }
    }
}
