// Stand-in for Rg.Plugins.Popup's PopupNavigation: the stack of popups shown over the current page.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>
    /// Keeps the popups shown over the application's pages, the last one on top. A shown popup is
    /// parented to the application, so the application's resources reach it, and is on the
    /// platform, so the alerts it shows go out.
    /// </summary>
    public sealed class PopupNavigation
    {
        private readonly List<PopupPage> _popupStack = new List<PopupPage>();

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack => _popupStack;

        public Task PushAsync(PopupPage page)
        {
            page.Parent = Application.Current;
            page.IsPlatformEnabled = true;
            _popupStack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Removes the top popup.
        /// </summary>
        public Task PopAsync()
        {
            if (_popupStack.Count == 0)
                throw new InvalidOperationException("No popup is shown.");

            return RemovePageAsync(_popupStack[_popupStack.Count - 1]);
        }

        public Task RemovePageAsync(PopupPage page)
        {
            if (!_popupStack.Remove(page))
                throw new InvalidOperationException("The popup is not shown.");

            page.SendDisappearing();
            page.Parent = null;
            return Task.CompletedTask;
        }
    }
}
