/*
 * Replaces the renderer for every ContentPage. Each time one is constructed, it recolors the icons
 * of the main activity's toolbar menu with the app's ToolBarIconColor resource.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using MobilKredit.Droid;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ContentPage), typeof(MobilKredit.Droid.Renderers.DroidContentPageRenderer))]
namespace MobilKredit.Droid.Renderers
{
    public class DroidContentPageRenderer : PageRenderer
    {
        public DroidContentPageRenderer(Context context) : base(context)
        {
            // A null context is replaced with the main activity, and the toolbar is looked up on
            // that activity.
            context ??= MainActivity.Instance;
            var toolbar = (context as MainActivity).FindViewById<Toolbar>(MobilKredit.Droid.Resource.Id.toolbar);
            if (toolbar != null)
            {
                List<ResourceDictionary> mergedDictionaries = Application.Current.Resources.MergedDictionaries.ToList();
                // The color is read only from the first merged resource dictionary, so that
                // dictionary has to define ToolBarIconColor as a Color.
                var toolBarIconColor = (Xamarin.Forms.Color)mergedDictionaries[0]["ToolBarIconColor"];
                // Multiply mode multiplies each icon pixel by the color, so white icons take on
                // the color exactly.
                PorterDuffColorFilter colour = new PorterDuffColorFilter(toolBarIconColor.ToAndroid(), PorterDuff.Mode.Multiply);
                
                IMenu menu = toolbar.Menu;
                if (menu != null && menu.HasVisibleItems)
                {
                    int index = 0;
                    // The loop walks the items by index until GetItem throws; for example, with
                    // three items, indices 0 to 2 are tinted and index 3 ends the loop.
                    while (true)
                    {
                        IMenuItem menuItem = null;
                        try
                        {
                            menuItem = menu.GetItem(index++);
                        }
                        catch (Java.Lang.IndexOutOfBoundsException)
                        { 
                            break; 
                        }
                        
                        // Items without an icon are skipped.
                        menuItem.Icon?.SetColorFilter(colour);
                    }
                }
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null || Element == null)
            {
                return;
            }
        }
    }
}
