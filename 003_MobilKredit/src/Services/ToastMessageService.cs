/*
 * Shows short or long toast messages through the platform IMessage implementation taken from
 * DependencyService. The call is sent to the main thread, so these methods can be called from any
 * thread. Empty or whitespace-only messages are ignored, and the dispatch is not awaited, so each
 * call returns immediately.
 */
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;

namespace MobilKredit.Services
{
    public class ToastMessageService : IToastMessageService
    {
        private readonly IMainThread _mainThread;

        public ToastMessageService(IMainThread mainThread)
        {
            _mainThread = mainThread;
        }


        public void LongAlert(string message)
        {
            if (!string.IsNullOrWhiteSpace(message))
                _mainThread.InvokeOnMainThreadAsync(() => DependencyService.Get<IMessage>().LongAlert(message));
        }


        public void ShortAlert(string message)
        {
            if (!string.IsNullOrWhiteSpace(message))
                _mainThread.InvokeOnMainThreadAsync(() => DependencyService.Get<IMessage>().ShortAlert(message));
        }
    }
}
