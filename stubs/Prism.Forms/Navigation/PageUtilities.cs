// Stand-in for Prism.Forms' page utilities: finding the page shown and calling the lifecycle interfaces on pages and view models.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Prism.Navigation
{
    internal static class PageUtilities
    {
        private static NavigationParameters _backParameters;

        /// <summary>
        /// The page shown under the popups: the top modal page, else the main page, followed into
        /// the current page of a NavigationPage (a TabbedPage is returned itself).
        /// </summary>
        public static Page GetCurrentPage()
        {
            Page page = Application.Current?.MainPage;
            if (page == null)
                return null;

            page = page.Navigation.ModalStack.LastOrDefault() ?? page;
            while (page is NavigationPage navigationPage && navigationPage.CurrentPage != null)
                page = navigationPage.CurrentPage;
            return page;
        }

        /// <summary>
        /// The top popup, else the current page.
        /// </summary>
        public static Page GetTopPage() => PopupNavigation.Instance.PopupStack.LastOrDefault() ?? GetCurrentPage();

        /// <summary>
        /// Whether the page is part of what the application shows (its parents reach it).
        /// </summary>
        public static bool IsShown(Page page)
        {
            Element element = page;
            while (element != null && !(element is Application))
                element = element.Parent;
            return element != null;
        }

        public static NavigationPage FindNavigationPage(Page page)
        {
            Element element = page;
            while (element != null && !(element is NavigationPage))
                element = element.Parent;
            return (NavigationPage)element;
        }

        /// <summary>
        /// Calls Initialize and awaits InitializeAsync on the page and, for a TabbedPage, on
        /// each tab; on the page and on its view model.
        /// </summary>
        public static async Task InitializeAsync(Page page, INavigationParameters parameters)
        {
            IEnumerable<Page> pages = page is TabbedPage tabbedPage ? new[] { page }.Concat(tabbedPage.Children) : new[] { page };
            foreach (object target in pages.SelectMany(PageAndViewModel))
            {
                (target as IInitialize)?.Initialize(parameters);
                if (target is IInitializeAsync initializeAsync)
                    await initializeAsync.InitializeAsync(parameters);
            }
        }

        public static void OnNavigatedFrom(Page page, INavigationParameters parameters)
            => Invoke<INavigatedAware>(WithCurrentTab(page), aware => aware.OnNavigatedFrom(parameters));

        public static void OnNavigatedTo(Page page, INavigationParameters parameters)
            => Invoke<INavigatedAware>(WithCurrentTab(page), aware => aware.OnNavigatedTo(parameters));

        /// <summary>
        /// Tells the page gone and the page now shown, then destroys the page gone.
        /// </summary>
        public static void OnWentBack(Page popped, NavigationParameters parameters)
        {
            OnNavigatedFrom(popped, parameters);
            OnNavigatedTo(GetTopPage(), parameters);
            Destroy(popped);
        }

        /// <summary>
        /// Runs OnWentBack for each page popped from the NavigationPage, whether GoBackAsync
        /// popped it (with the parameters it announced) or the system's back button did.
        /// </summary>
        public static void HandlePops(NavigationPage navigationPage)
        {
            navigationPage.Popped += (sender, e) =>
            {
                NavigationParameters parameters = _backParameters ?? new NavigationParameters { Mode = NavigationMode.Back };
                _backParameters = null;
                OnWentBack(e.Page, parameters);
            };
        }

        /// <summary>
        /// The parameters for the next page popped from a NavigationPage.
        /// </summary>
        public static void AnnounceBack(NavigationParameters parameters) => _backParameters = parameters;

        /// <summary>
        /// Destroys the page with the pages it holds (a navigation stack, tabs).
        /// </summary>
        public static void Destroy(Page page)
        {
            if (page is NavigationPage navigationPage)
            {
                foreach (Page child in navigationPage.Navigation.NavigationStack.ToList())
                    Destroy(child);
            }
            else if (page is TabbedPage tabbedPage)
            {
                foreach (Page child in tabbedPage.Children.ToList())
                    Destroy(child);
            }
            Invoke<IDestructible>(new[] { page }, destructible => destructible.Destroy());
        }

        /// <summary>
        /// Makes the selected tab active, and from now on the tab left inactive and the tab
        /// selected active.
        /// </summary>
        public static void TrackActiveTab(TabbedPage tabbedPage)
        {
            Page active = tabbedPage.CurrentPage;
            SetActive(active, true);
            tabbedPage.CurrentPageChanged += (sender, e) =>
            {
                SetActive(active, false);
                active = tabbedPage.CurrentPage;
                SetActive(active, true);
            };
        }

        public static void Invoke<T>(IEnumerable<Page> pages, Action<T> action)
        {
            foreach (object target in pages.SelectMany(PageAndViewModel).ToList())
            {
                if (target is T aware)
                    action(aware);
            }
        }

        private static void SetActive(Page page, bool isActive)
        {
            if (page != null)
                Invoke<IActiveAware>(new[] { page }, aware => aware.IsActive = isActive);
        }

        private static IEnumerable<Page> WithCurrentTab(Page page)
            => page is TabbedPage tabbedPage && tabbedPage.CurrentPage != null ? new[] { page, tabbedPage.CurrentPage } : new[] { page };

        private static IEnumerable<object> PageAndViewModel(Page page)
            => page.BindingContext == null || page.BindingContext == page ? new object[] { page } : new[] { page, page.BindingContext };
    }
}
