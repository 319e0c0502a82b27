// Stand-in for Prism.Forms' DialogLayout: attached properties that size a dialog and let a background tap close it.
using Xamarin.Forms;

namespace Prism.Services.Dialogs.Xaml
{
    public static class DialogLayout
    {
        /// <summary>
        /// The dialog's width as a share of the screen's; 0 leaves the width to the view.
        /// </summary>
        public static readonly BindableProperty RelativeWidthRequestProperty =
            BindableProperty.CreateAttached("RelativeWidthRequest", typeof(double), typeof(DialogLayout), 0d);

        public static readonly BindableProperty RelativeHeightRequestProperty =
            BindableProperty.CreateAttached("RelativeHeightRequest", typeof(double), typeof(DialogLayout), 0d);

        public static readonly BindableProperty CloseOnBackgroundTappedProperty =
            BindableProperty.CreateAttached("CloseOnBackgroundTapped", typeof(bool), typeof(DialogLayout), false);

        public static double GetRelativeWidthRequest(BindableObject view) => (double)view.GetValue(RelativeWidthRequestProperty);

        public static void SetRelativeWidthRequest(BindableObject view, double value) => view.SetValue(RelativeWidthRequestProperty, value);

        public static double GetRelativeHeightRequest(BindableObject view) => (double)view.GetValue(RelativeHeightRequestProperty);

        public static void SetRelativeHeightRequest(BindableObject view, double value) => view.SetValue(RelativeHeightRequestProperty, value);

        public static bool GetCloseOnBackgroundTapped(BindableObject view) => (bool)view.GetValue(CloseOnBackgroundTappedProperty);

        public static void SetCloseOnBackgroundTapped(BindableObject view, bool value) => view.SetValue(CloseOnBackgroundTappedProperty, value);

        /// <summary>
        /// Sizes the dialog view from the size of the screen it is shown on.
        /// </summary>
        internal static void Apply(View view, double width, double height)
        {
            if (GetRelativeWidthRequest(view) > 0)
                view.WidthRequest = width * GetRelativeWidthRequest(view);
            if (GetRelativeHeightRequest(view) > 0)
                view.HeightRequest = height * GetRelativeHeightRequest(view);
        }
    }
}
