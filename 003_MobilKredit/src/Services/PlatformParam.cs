/*
 * Applies Android-specific settings to a control: a ListView gets fast scrolling turned on, and
 * any other object is left as it is.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace MobilKredit.Services
{
    public static class PlatformParam
    {
        public static void Droid(object component)
        {
            if (component is Xamarin.Forms.ListView lv)
            {
                lv.On<Xamarin.Forms.PlatformConfiguration.Android>().SetIsFastScrollEnabled(true);
            }
        }
    }
}
