// Stand-in for Xamarin.Essentials' SecureStorage on the stand-in device: the values are kept in secure-storage.json in the device's data folder.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Every call reads (and a change writes) the file, so values survive a restart of the
    /// device. The calls complete before they return.
    /// </summary>
    public static class SecureStorage
    {
        private static readonly object _fileLock = new object();

        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "secure-storage.json");

        /// <summary>
        /// The value under the key, or null when there is none.
        /// </summary>
        public static Task<string> GetAsync(string key)
        {
            lock (_fileLock)
            {
                Read().TryGetValue(key, out string value);
                return Task.FromResult(value);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (_fileLock)
            {
                Dictionary<string, string> values = Read();
                values[key] = value;
                Write(values);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Removes the key; false when there was none.
        /// </summary>
        public static bool Remove(string key)
        {
            lock (_fileLock)
            {
                Dictionary<string, string> values = Read();
                if (!values.Remove(key))
                    return false;

                Write(values);
                return true;
            }
        }

        private static Dictionary<string, string> Read()
            => File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        private static void Write(Dictionary<string, string> values) => File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
    }
}
