/*
 * Builds a Xamarin.Forms resource dictionary whose entries are declared in its paired XAML markup.
 */
using Xamarin.Forms;

namespace MobilKredit.Theme.Resources
{
    public partial class SymenexDarkTheme : ResourceDictionary
    {
        public SymenexDarkTheme()
        {
            InitializeComponent();
        }
    }
}
