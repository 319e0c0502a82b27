/*
 * Adds a meal order to the device calendar. It first asks for calendar write permission through
 * Xamarin.Essentials, then hands the entry to a platform-specific ISpecApplication. The permission
 * is requested again on every AddToCalendar call.
 */
using System;
using System.Threading.Tasks;
using Symenex.Common.Extensions;
using Symenex.Common.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Permissions = Xamarin.Essentials.Permissions;

namespace MobilKredit.Services
{
    public class OrderCalendar
    {
        private ISpecApplication _specApplication;
        public OrderCalendar()
        {
            // The platform implementation is resolved once, through Xamarin.Forms
            // DependencyService, when the object is constructed.
            _specApplication = DependencyService.Get<ISpecApplication>();
        }
        public async Task<bool> AccessCalendar()
        {
            
            var status = await Permissions.RequestAsync<Permissions.CalendarWrite>();
            // Only Denied and Disabled block access. Unknown and Restricted are treated the same
            // as Granted, and any other status value throws.
            switch (status)
            {
                case PermissionStatus.Denied:
                case PermissionStatus.Disabled:
                    return false;
                case PermissionStatus.Unknown:
                case PermissionStatus.Granted:
                case PermissionStatus.Restricted:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        public async Task<Tuple<string, bool>> AddToCalendar(string mealAltDescription, string canteenDescription, DateTime date)
        {
            var access = await AccessCalendar();
            if (access)
            {
                return _specApplication.AddToCalendar(mealAltDescription, canteenDescription, date);
            }

            // Null means permission was refused, which callers must tell apart from the platform's
            // tuple result.
            return null;
        }
    }
}
