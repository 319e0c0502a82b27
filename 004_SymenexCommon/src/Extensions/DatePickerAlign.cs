/*
 * Adds to DatePicker a bindable ColorUnderline color, white and two-way by default; this class
 * only stores the value.
 */
using Xamarin.Forms;

namespace Symenex.Common.Extensions
{
    public class DatePickerAlign : DatePicker
    {
        public Color ColorUnderline
        {
            get { return (Color)GetValue(ColorUnderlineProperty); }
            set { SetValue(ColorUnderlineProperty, value); }
        }

        public static BindableProperty ColorUnderlineProperty = BindableProperty.Create<DatePickerAlign, Color>(o => o.ColorUnderline, Color.White, BindingMode.TwoWay);
    }
}
