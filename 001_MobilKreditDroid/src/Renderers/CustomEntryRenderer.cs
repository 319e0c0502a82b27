/*
 * Replaces the renderer for every Entry so that its native underline is tinted with the theme's
 * EntryLineColor. The tint is set once, when an element is attached.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

[assembly: ExportRenderer(typeof(Entry), typeof(MobilKredit.Droid.Renderers.CustomEntryRenderer))]
namespace MobilKredit.Droid.Renderers
{
    public class CustomEntryRenderer : EntryRenderer
    {
        public CustomEntryRenderer(Context context)
          : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // Control exists only after the base has built the native view.
            if (this.Control != null)
            {
                var colorStateList = Android.Content.Res.ColorStateList.ValueOf(Theme.ThemeManager.GetColor("EntryLineColor").ToAndroid());

                // Below Android M no tint is set, so the platform's default line color stays.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    Control.BackgroundTintList = colorStateList;
                }
            }
        }

    }

}
