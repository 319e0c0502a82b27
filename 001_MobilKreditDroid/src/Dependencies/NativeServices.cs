/*
 * Restarts the app by reading the main activity's launch intent, finishing that activity, then
 * starting a new activity from the same intent.
 */
using Android.App;
using Android.Content;

using MobilKredit.Dependencies;
using MobilKredit.Droid;

namespace MobilKredit.Droid.Dependencies
{
    public class NativeServices : INativeServices
    {
        public void RestartApp()
        {
            Activity activity = MainActivity.Instance;
            var intent = activity.Intent;

            activity?.Finish();
            activity.StartActivity(intent);
        }
    }
}
