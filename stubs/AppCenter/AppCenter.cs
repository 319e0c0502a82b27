// Stand-in for App Center (Microsoft.AppCenter, .Analytics, .Crashes): the outside service accepts the calls and keeps nothing here.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// Empty here, unlike App Center, which starts the given services; no later call sends
        /// anything.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static Task SetEnabledAsync(bool enabled) => Task.CompletedTask;

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static Task SetEnabledAsync(bool enabled) => Task.CompletedTask;

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
        }
    }
}
