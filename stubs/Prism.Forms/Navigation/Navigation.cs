// Stand-in for Prism's navigation contracts (Prism.Navigation): the service, its parameters and result, and the page lifecycle calls.
using System;
using System.Threading.Tasks;
using Prism.Common;

namespace Prism.Navigation
{
    public interface INavigationService
    {
        /// <summary>
        /// Navigates to a URI of registered page names: "/A/B" (or "app:///A/B") replaces the
        /// application's pages, "A/B" pushes on the navigation stack of this service's page.
        /// A segment may carry a query ("MainPage?selectedTab=MenuPage"), which is added to the
        /// parameters that segment's page gets.
        /// </summary>
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null);

        /// <summary>
        /// Closes the top popup if one is shown, else the current page, and hands the parameters
        /// to the page that is then shown (NavigationMode.Back).
        /// </summary>
        Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null);

        Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null);

        /// <summary>
        /// The URI of the pages shown now, such as "/NavigationPage/MainPage?selectedTab=MenuPage".
        /// </summary>
        string GetNavigationUriPath();
    }

    /// <summary>
    /// A navigation that failed has Success false and the exception that stopped it.
    /// </summary>
    public interface INavigationResult
    {
        bool Success { get; }

        Exception Exception { get; }
    }

    internal class NavigationResult : INavigationResult
    {
        public NavigationResult(Exception exception = null)
        {
            Exception = exception;
        }

        public bool Success => Exception == null;

        public Exception Exception { get; }
    }

    public enum NavigationMode
    {
        New,
        Back
    }

    public interface INavigationParameters : IParameters
    {
    }

    public class NavigationParameters : ParametersBase, INavigationParameters
    {
        internal NavigationMode Mode { get; set; }
    }

    public static class NavigationParametersExtensions
    {
        public static NavigationMode GetNavigationMode(this INavigationParameters parameters)
            => (parameters as NavigationParameters)?.Mode ?? NavigationMode.New;
    }

    /// <summary>
    /// Called on a new page and its view model before the page is shown.
    /// </summary>
    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }

    /// <summary>
    /// Awaited on a new page and its view model before the page is shown.
    /// </summary>
    public interface IInitializeAsync
    {
        Task InitializeAsync(INavigationParameters parameters);
    }

    public interface INavigatedAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }

    public interface INavigationAware : INavigatedAware
    {
    }

    /// <summary>
    /// Called on a page and its view model when the page is removed for good.
    /// </summary>
    public interface IDestructible
    {
        void Destroy();
    }
}

namespace Prism
{
    /// <summary>
    /// Set on a tab page and its view model when its tab is selected or left.
    /// </summary>
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}
