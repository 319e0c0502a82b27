/*
 * Shows text as an Android toast on the application context, so no activity is needed; the two
 * methods differ only in ToastLength.
 */
using Android.Widget;
using MobilKredit.Services;

namespace MobilKredit.Droid.Services
{
    /// <summary>
    /// Shows messages as Android toasts.
    /// </summary>
    public class Message : IMessage
    {
        public void LongAlert(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Long).Show();
        }

        public void ShortAlert(string message)
        {
            Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
        }
    }
}
