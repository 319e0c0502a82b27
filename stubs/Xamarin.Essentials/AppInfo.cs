// Stand-in for Xamarin.Essentials' AppInfo on the stand-in device: the installed app's version is its assembly's.
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        /// <summary>
        /// The version of the running application's assembly, such as "1.0.0".
        /// </summary>
        public static string VersionString => Application.Current.GetType().Assembly.GetName().Version.ToString(3);
    }
}
