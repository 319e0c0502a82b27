// Stand-in for Xamarin.Essentials.Interfaces' IMainThread and its implementation: work run on Xamarin.Forms' main thread.
using System;
using System.Threading.Tasks;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;

namespace Xamarin.Essentials.Interfaces
{
    public interface IMainThread
    {
        /// <summary>
        /// Runs the action on the main thread; completes when it has run.
        /// </summary>
        Task InvokeOnMainThreadAsync(Action action);
    }
}

namespace Xamarin.Essentials.Implementation
{
    public class MainThreadImplementation : IMainThread
    {
        public Task InvokeOnMainThreadAsync(Action action) => Device.InvokeOnMainThreadAsync(action);
    }
}
