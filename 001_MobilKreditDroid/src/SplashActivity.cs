/*
 * Launcher activity shown with the splash theme; as soon as it is created, it starts MainActivity.
 * NoHistory keeps it off the back stack, so pressing Back never returns to it.
 */
using Android.App;
using Android.OS;

namespace MobilKredit.Droid
{
    [Activity(
        Label = "MobilKredit 2",
        Icon = "@drawable/ic_launcher",
        RoundIcon = "@drawable/ic_circle_launcher",
        Theme = "@style/splashscreen",
        MainLauncher = true,
        NoHistory = true
    )]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartActivity(typeof(MainActivity));
        }
    }
}
