using Xamarin.Forms;

namespace MobilKredit.Views
{
    public partial class GdprApprovPage : ContentPage
    {
        /// <summary>
        /// Page class is partial; InitializeComponent comes from its XAML markup.
        /// </summary>
        public GdprApprovPage()
        {
            // Must run first, or named markup elements stay null.
            InitializeComponent();
        }
    }
}
