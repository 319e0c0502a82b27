/*
 * Shared, observable session state for the app: language, logged-in user, chosen installation,
 * system settings and two availability flags. Each notifying setter goes through Prism's
 * SetProperty, which raises PropertyChanged only when the value actually changes, so bound views
 * refresh. Dates is a plain property without notification. GetKeyToStoreCanteen joins the user
 * name and installation key into one string and refuses to run until both User and Operator are
 * set.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Exceptions;
using MobilKredit.Services;
using Prism.Mvvm;
using System.Collections.ObjectModel;
using System.Globalization;
using Xamarin.Essentials;

namespace MobilKredit.Models
{
    public class GlobalInformation : BindableBase, IGlobalInformation, global::Symenex.Common.Models.IGlobalInformationCommon
    {
        public Collection<OrderingDate> Dates { get; set; }

        public GlobalInformation()
        {
            // Both flags start false, which equals their defaults, so SetProperty raises no
            // notification here.
            TimeAvailable = PriceAvailable = false;
        }

        private CultureInfo _language;
        public CultureInfo Language
        {
            get { return _language; }
            set { SetProperty(ref _language, value); }
        }

        private UserInfo _user;
        public UserInfo User
        {
            get { return _user; }
            set { SetProperty(ref _user, value); }
        }

        private InstallationInfo _operator;
        public InstallationInfo Operator
        {
            get { return _operator; }
            set { SetProperty(ref _operator, value); }
        }

        private SystemSettingsItem _systemSettings;
        public SystemSettingsItem SystemSettings
        {
            get { return _systemSettings; }
            set { SetProperty(ref _systemSettings, value); }
        }

        private bool _timeAvailable;
        public bool TimeAvailable
        {
            get { return _timeAvailable; }
            set { SetProperty(ref _timeAvailable, value); }
        }

        private bool _priceAvailable;
        public bool PriceAvailable
        {
            get { return _priceAvailable; }
            set { SetProperty(ref _priceAvailable, value); }
        }

        /// <summary>
        /// Read from the installed app package on each get; it is neither stored nor notified.
        /// </summary>
        public string VersionApplication { get => AppInfo.VersionString; }

        public string GetKeyToStoreCanteen()
        {
            // A missing user name maps to the session-expired message; a missing installation key
            // below maps to the operator error, and both throw SessionUserNotLoggedInException.
            if (User?.Name is null)
                throw new SessionUserNotLoggedInException(Resources.MobilKredit.SessionExpired);

            if (Operator?.Key is null)
                throw new SessionUserNotLoggedInException(Resources.MobilKredit.OperatorError);

            // Plain concatenation with no separator: name "a" with key "bc" gives "abc", the same
            // as name "ab" with key "c".
            return User.Name + Operator.Key;
        }
    }
}
