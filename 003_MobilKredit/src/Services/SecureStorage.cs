/*
 * Keeps the app's settings and login data in the platform key-value store through
 * Xamarin.Essentials. Each value sits under a fixed string key, except the selected canteen, whose
 * key the caller passes. Objects and flags are stored as JSON text and read back with
 * Newtonsoft.Json. The auto-login flag is the exception: it is stored as bool.ToString() text and
 * compared against "True". The remove methods clear growing sets of keys: RemoveLoginStorage
 * clears the credentials, RemoveUserData also clears the canteen key, and RemoveAllStorage further
 * clears the operator, language and two display flags.
 */
using Symenex.Common;
using MobilKredit.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using EssentialsSecureStorage = Xamarin.Essentials.SecureStorage;

namespace MobilKredit.Services
{
    public class SecureStorage
    {
        /// <summary>
        /// These strings are the keys under which values are persisted on the device, so renaming
        /// one leaves values already saved under the old name unreadable.
        /// </summary>
        private const string KeyCanteen = "Canteen";
        private const string KeyOperator = "Operator";
        private const string keySelectedCalendar = "SelectedCalendar";
        private const string KeyLoginAuto = "LoginAuto";
        private const string KeyUser = "Login";
        private const string KeyPass = "Pass";
        private const string KeyLanguage = "Language";
        private const string keyAllUsers = "SeriaUsers";
        public const string KeySelectedTheme = "SelectedTheme";
        private const string KeyShowImage = "ShowImage";
        private const string KeyShowOrdered = "ShowOrdered";
        private const string KeyShowMessagesAfterStartup = "KeyShowMessagesAfterStartup";
        private ILogger _logger;
        /// <summary>
        /// Set by SetSelectedCanteenAsync to the last canteen written through this instance.
        /// </summary>
        private Canteen _selectedCanteen;

        public SecureStorage(ILogger<SecureStorage> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The store key is the caller's hash, not KeyCanteen, so each hash holds its own canteen.
        /// A missing key returns null, and text that fails to parse as a Canteen also returns null
        /// instead of throwing.
        /// </summary>
        public async Task<Canteen> GetSelectedCanteenAsync(string hash)
        {
            _logger.LogInformation("----- SECURE STORAGE (GET SelectedCanteen) -----");

            var canteen = await EssentialsSecureStorage.GetAsync(hash);
            if (canteen == null) return null!;
            try
            {
                return JsonConvert.DeserializeObject<Canteen>(canteen);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// The whole Canteen is serialized under the caller's key. A null canteen is stored as the
        /// text "null", which GetSelectedCanteenAsync reads back as null.
        /// </summary>
        public async Task SetSelectedCanteenAsync(string hash, Canteen canteen)
        {
            _logger.LogInformation("----- SECURE STORAGE (SET SelectedCanteen) -----");

            _selectedCanteen = canteen;
            await EssentialsSecureStorage.SetAsync(hash, JsonConvert.SerializeObject(canteen));
        }


        public async Task SetOperator(InstallationInfo value)
        {
            _logger.LogInformation("----- SECURE STORAGE (SET Operator) -----");

            await EssentialsSecureStorage.SetAsync(KeyOperator, JsonConvert.SerializeObject(value));
        }

        /// <summary>
        /// Mirrors GetSelectedCanteenAsync under the fixed KeyOperator. Both a missing entry and
        /// unparsable JSON give null.
        /// </summary>
        public async Task<InstallationInfo> GetOperator()
        {
            _logger.LogInformation("----- SECURE STORAGE (GET Operator) -----");

            string operatorInfo = await EssentialsSecureStorage.GetAsync(KeyOperator);

            if (operatorInfo == null) return null!;

            try
            {
                return JsonConvert.DeserializeObject<InstallationInfo>(operatorInfo);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Auto-login is set to "False" rather than removed, and GetCanAutoLoginAsync reads false
        /// either way. Only the fixed KeyCanteen entry is removed, not canteens saved under a
        /// caller's hash.
        /// </summary>
        internal void RemoveUserData()
        {
            _logger.LogInformation("----- SECURE STORAGE (RemoveUserData) -----");
            EssentialsSecureStorage.SetAsync(KeyLoginAuto, false.ToString());
            EssentialsSecureStorage.Remove(KeyUser);
            EssentialsSecureStorage.Remove(KeyPass);
            EssentialsSecureStorage.Remove(KeyCanteen);
        }

        /// <summary>
        /// The text is stored as given. Only the exact string "True", as bool.ToString() produces,
        /// later reads back as true.
        /// </summary>
        public async Task SetCanAutoLoginAsync(string value)
        {
            await EssentialsSecureStorage.SetAsync(KeyLoginAuto, value.ToString());
        }

        public async Task<bool> GetCanAutoLoginAsync()
        {
            var val = await EssentialsSecureStorage.GetAsync(KeyLoginAuto);
            // Ordinal comparison with "True": "true", "TRUE" or a missing key (null) all give
            // false.
            return val == true.ToString() ? true : false;
        }

        public async Task SetLanguageAsync(string language)
        {
            await EssentialsSecureStorage.SetAsync(KeyLanguage, language);
        }

        /// <summary>
        /// Returns null when no language has been saved.
        /// </summary>
        public async Task<string> GetLanguageAsync()
        {
            return await EssentialsSecureStorage.GetAsync(KeyLanguage);
        }

        /// <summary>
        /// The flag is stored as JSON "true" or "false", and the write is started without being
        /// awaited.
        /// </summary>
        public void SetShowImage(bool value)
        {
            _logger.LogInformation("----- SECURE STORAGE (SET ShowImage) -----");

            EssentialsSecureStorage.SetAsync(KeyShowImage, JsonConvert.SerializeObject(value));
        }

        public void SetShowOrdered(bool value)
        {
            _logger.LogInformation("----- SECURE STORAGE (SET ShowImage) -----");

            EssentialsSecureStorage.SetAsync(KeyShowOrdered, JsonConvert.SerializeObject(value));
        }

        public void SetShowMessagesAfterStartup(bool value)
        {
            _logger.LogInformation("----- SECURE STORAGE (SET ShowImage) -----");

            EssentialsSecureStorage.SetAsync(KeyShowMessagesAfterStartup, JsonConvert.SerializeObject(value));
        }

        /// <summary>
        /// A missing entry or text that is not a JSON boolean gives false.
        /// </summary>
        public async Task<bool> GetShowMessagesAfterStartup()
        {
            _logger.LogInformation("----- SECURE STORAGE (GET ShowImage) -----");

            string data = await EssentialsSecureStorage.GetAsync(KeyShowMessagesAfterStartup);

            if (data == null) return false;

            try
            {
                return JsonConvert.DeserializeObject<bool>(data);
            }
            catch
            {
                return false;
            }
        }

        public async Task<bool> GetShowImage()
        {
            _logger.LogInformation("----- SECURE STORAGE (GET ShowImage) -----");

            string data = await EssentialsSecureStorage.GetAsync(KeyShowImage);

            if (data == null) return false;

            try
            {
                return JsonConvert.DeserializeObject<bool>(data);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Unlike the other two flags, this one defaults to true when nothing is stored or the text
        /// fails to parse.
        /// </summary>
        public async Task<bool> GetShowOrdered()
        {
            _logger.LogInformation("----- SECURE STORAGE (GET ShowImage) -----");

            string data = await EssentialsSecureStorage.GetAsync(KeyShowOrdered);

            if (data == null) return true;

            try
            {
                return JsonConvert.DeserializeObject<bool>(data);
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// Leaves the saved users list, ShowMessagesAfterStartup and any canteens saved under a
        /// caller's hash in place.
        /// </summary>
        public void RemoveAllStorage()
        {
            _logger.LogInformation("----- SECURE STORAGE (RemoveAllStorage) -----");

            EssentialsSecureStorage.Remove(KeyOperator);
            EssentialsSecureStorage.SetAsync(KeyLoginAuto, false.ToString());
            EssentialsSecureStorage.Remove(KeyUser);
            EssentialsSecureStorage.Remove(KeyPass);
            EssentialsSecureStorage.Remove(KeyShowImage);
            EssentialsSecureStorage.Remove(KeyShowOrdered);
            EssentialsSecureStorage.Remove(KeyLanguage);
            EssentialsSecureStorage.Remove(KeyCanteen);
        }

        public void RemoveLoginStorage()
        {
            EssentialsSecureStorage.SetAsync(KeyLoginAuto, false.ToString());
            EssentialsSecureStorage.Remove(KeyUser);
            EssentialsSecureStorage.Remove(KeyPass);
        }

        /// <summary>
        /// Both strings must be non-null before anything is written. autoLogin is stored as "True"
        /// or "False" so that GetCanAutoLoginAsync can match it. The three writes are started
        /// without awaiting, so the method returns before they finish.
        /// </summary>
        public void SaveLogin(string username, string password, bool autoLogin)
        {
            _logger.LogInformation("----- SECURE STORAGE (SaveLogin) -----");

            Guard.ArgumentNotNull(username, nameof(SaveLogin));
            Guard.ArgumentNotNull(password, nameof(SaveLogin));

            EssentialsSecureStorage.SetAsync(KeyLoginAuto, autoLogin.ToString());
            EssentialsSecureStorage.SetAsync(KeyUser, username);
            EssentialsSecureStorage.SetAsync(KeyPass, password);
        }

        /// <summary>
        /// The two reads are independent, so either part of the tuple is null when its key was
        /// never saved.
        /// </summary>
        public async Task<(string login, string password)> GetLogin()
        {
            _logger.LogInformation("----- SECURE STORAGE (GetLogin) -----");

            var login = await EssentialsSecureStorage.GetAsync(KeyUser);
            var pass = await EssentialsSecureStorage.GetAsync(KeyPass);
            return (login, pass);
        }

        /// <summary>
        /// With no stored list, an empty list is returned. A null provider returns every entry;
        /// otherwise an entry matches when both sides are equal after ToLower, so provider "ABC"
        /// matches ProviderKey "abc". The filter is lazy and runs when the result is enumerated.
        /// Unlike the other readers, a parse error here reaches the caller.
        /// </summary>
        public async Task<IEnumerable<SaveUsers>> GetSaveUsers(string provider = null)
        {
            if (_logger != null) _logger.LogInformation("----- SECURE STORAGE (GetAllLogin) -----");

            var users = await EssentialsSecureStorage.GetAsync(keyAllUsers);
            if (users == null) return new List<SaveUsers>();

            var data = JsonConvert.DeserializeObject<IEnumerable<SaveUsers>>(users);

            if (provider == null)
            {
                return data;
            }
            else
            {
                return data.Where(x => x.ProviderKey.ToLower() == provider.ToLower());
            }
        }

        /// <summary>
        /// The stored list is replaced as a whole, so adding one user means passing the full list
        /// from GetSaveUsers plus the new entry.
        /// </summary>
        public void SaveUsers(IEnumerable<SaveUsers> users)
        {
            _logger.LogInformation("----- SECURE STORAGE (SaveUsers) -----");

            Guard.ArgumentNotNull(users, nameof(SaveUsers));

            EssentialsSecureStorage.SetAsync(keyAllUsers, JsonConvert.SerializeObject(users));
        }
    }
}
