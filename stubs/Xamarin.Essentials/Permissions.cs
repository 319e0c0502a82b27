// Stand-in for Xamarin.Essentials' Permissions on the stand-in device: every request is granted and reported through the Requested event.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Permissions
    {
        /// <summary>
        /// Raised with the name of each permission asked for (such as "CalendarWrite").
        /// </summary>
        public static event Action<string> Requested;

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission
        {
            Requested?.Invoke(typeof(TPermission).Name);
            return Task.FromResult(PermissionStatus.Granted);
        }

        public abstract class BasePermission
        {
        }

        public class CalendarWrite : BasePermission
        {
        }
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Disabled,
        Granted,
        Restricted
    }
}
