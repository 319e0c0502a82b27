// Stand-in for Xamarin.Essentials' Launcher on the stand-in device: an address to open is handed to the Opened event (the device shows it).
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        /// <summary>
        /// Raised with each address the app opens; the device (or a test) subscribes.
        /// </summary>
        public static event Action<Uri> Opened;

        /// <summary>
        /// True when something on the device took the address.
        /// </summary>
        public static Task<bool> TryOpenAsync(Uri uri)
        {
            Action<Uri> opened = Opened;
            opened?.Invoke(uri);
            return Task.FromResult(opened != null);
        }
    }
}
