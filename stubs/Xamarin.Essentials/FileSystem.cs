// Stand-in for Xamarin.Essentials' FileSystem on the stand-in device: its data folder is $DEVICE_DATA, else ~/device-data.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>
        /// The device's data folder (created on first use); what is kept there survives a restart
        /// of the device.
        /// </summary>
        public static string AppDataDirectory
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("DEVICE_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "device-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
