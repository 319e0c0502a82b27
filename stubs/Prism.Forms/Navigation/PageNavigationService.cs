// Stand-in for Prism.Forms' PageNavigationService (with Prism's popup plugin): navigation by URI over pages, navigation stacks, tabs and popups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Prism.Navigation
{
    /// <summary>
    /// The navigation service of one page (or, without a page, of the page shown). Every call
    /// awaits the work it starts and reports a failure in its result instead of throwing.
    /// </summary>
    internal class PageNavigationService : INavigationService
    {
        private const string AppScheme = "app://";
        private readonly IContainerProvider _container;
        private readonly Page _page;

        public PageNavigationService(IContainerProvider container, Page page)
        {
            _container = container;
            _page = page;
        }

        /// <summary>
        /// This service's page while it is shown (a popup stands for the page under it), else the
        /// page shown.
        /// </summary>
        private Page Anchor => _page != null && !(_page is PopupPage) && PageUtilities.IsShown(_page) ? _page : PageUtilities.GetCurrentPage();

        private static INavigation ApplicationNavigation => Application.Current.MainPage.Navigation;

        public async Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters = null)
        {
            try
            {
                if (name.StartsWith(AppScheme, StringComparison.Ordinal))
                    name = name.Substring(AppScheme.Length);
                bool absolute = name.StartsWith("/", StringComparison.Ordinal);

                // All pages are built and initialized before anything changes on screen.
                var pages = new List<(Page Page, NavigationParameters Parameters)>();
                foreach (string segment in name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                    pages.Add(CreatePage(segment, parameters));
                if (pages.Count == 0)
                    throw new ArgumentException($"'{name}' names no page.", nameof(name));
                foreach (var (page, pageParameters) in pages)
                    await PageUtilities.InitializeAsync(page, pageParameters);

                Page from = PageUtilities.GetTopPage();
                List<Page> replaced = absolute ? await RemoveAllAsync() : new List<Page>();
                NavigationPage navigationPage = absolute ? null : PageUtilities.FindNavigationPage(Anchor);
                bool root = absolute;
                foreach (var (page, _) in pages)
                {
                    if (page is PopupPage popup)
                    {
                        await PopupNavigation.Instance.PushAsync(popup);
                        continue;
                    }

                    // Unlike Prism.Forms, which pushes a page modally when the segment's query or
                    // the parameters set useModalNavigation to true, this stub reads no such key.
                    // Here a page goes on the modal stack only when it is itself a NavigationPage
                    // or no NavigationPage holds the anchor page.
                    if (root)
                        Application.Current.MainPage = page;
                    else if (navigationPage != null && !(page is NavigationPage))
                        await navigationPage.PushAsync(page);
                    else
                        await ApplicationNavigation.PushModalAsync(page);
                    root = false;
                    if (page is NavigationPage pushed)
                        navigationPage = pushed;
                }

                if (from != null)
                    PageUtilities.OnNavigatedFrom(from, pages[0].Parameters);
                foreach (var (page, pageParameters) in pages)
                {
                    PageUtilities.OnNavigatedTo(page, pageParameters);
                    if (page is TabbedPage tabbedPage)
                        PageUtilities.TrackActiveTab(tabbedPage);
                }
                replaced.ForEach(PageUtilities.Destroy);
                return new NavigationResult();
            }
            catch (Exception ex)
            {
                return new NavigationResult(ex);
            }
        }

        public async Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null)
        {
            try
            {
                NavigationParameters back = Copy(parameters, NavigationMode.Back);
                IReadOnlyList<PopupPage> popups = PopupNavigation.Instance.PopupStack;
                NavigationPage navigationPage = PageUtilities.FindNavigationPage(Anchor);
                if (popups.Count > 0)
                {
                    PopupPage popped = popups[popups.Count - 1];
                    await PopupNavigation.Instance.PopAsync();
                    PageUtilities.OnWentBack(popped, back);
                }
                else if (navigationPage != null && navigationPage.Navigation.NavigationStack.Count > 1)
                {
                    // The NavigationPage's Popped handler (PageUtilities.HandlePops) goes on.
                    PageUtilities.AnnounceBack(back);
                    await navigationPage.PopAsync();
                }
                else if (ApplicationNavigation.ModalStack.Count > 0)
                {
                    PageUtilities.OnWentBack(await ApplicationNavigation.PopModalAsync(), back);
                }
                else
                {
                    throw new InvalidOperationException("There is no page to go back to.");
                }
                return new NavigationResult();
            }
            catch (Exception ex)
            {
                return new NavigationResult(ex);
            }
        }

        public async Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null)
        {
            try
            {
                NavigationPage navigationPage = PageUtilities.FindNavigationPage(Anchor)
                    ?? throw new InvalidOperationException("The page is not in a NavigationPage.");
                List<Page> popped = navigationPage.Navigation.NavigationStack.Skip(1).ToList();
                if (popped.Count == 0)
                    return new NavigationResult();

                await navigationPage.PopToRootAsync();
                NavigationParameters back = Copy(parameters, NavigationMode.Back);
                PageUtilities.OnNavigatedFrom(popped.Last(), back);
                PageUtilities.OnNavigatedTo(PageUtilities.GetCurrentPage(), back);
                popped.ForEach(PageUtilities.Destroy);
                return new NavigationResult();
            }
            catch (Exception ex)
            {
                return new NavigationResult(ex);
            }
        }

        public string GetNavigationUriPath()
        {
            var segments = new List<string>();
            Page mainPage = Application.Current?.MainPage;
            if (mainPage != null)
            {
                AddSegments(mainPage, segments);
                foreach (Page modal in mainPage.Navigation.ModalStack)
                    AddSegments(modal, segments);
            }
            segments.AddRange(PopupNavigation.Instance.PopupStack.Select(popup => ViewRegistry.GetPageName(popup.GetType())));
            return "/" + string.Join("/", segments);
        }

        private static void AddSegments(Page page, List<string> segments)
        {
            string name = ViewRegistry.GetPageName(page.GetType());
            if (page is TabbedPage tabbedPage && tabbedPage.CurrentPage != null)
                name += "?selectedTab=" + ViewRegistry.GetPageName(tabbedPage.CurrentPage.GetType());
            segments.Add(name);
            if (page is NavigationPage navigationPage)
            {
                foreach (Page child in navigationPage.Navigation.NavigationStack)
                    AddSegments(child, segments);
            }
        }

        /// <summary>
        /// Builds the page of one URI segment ("Name" or "Name?query"); its parameters are the
        /// caller's with the segment's query added. "selectedTab" selects a TabbedPage's tab. A page
        /// that leaves ViewModelLocator.AutowireViewModel unset gets its view model all the same.
        /// </summary>
        private (Page Page, NavigationParameters Parameters) CreatePage(string segment, INavigationParameters parameters)
        {
            int query = segment.IndexOf('?');
            NavigationParameters pageParameters = Copy(parameters, NavigationMode.New);
            if (query >= 0)
                pageParameters.SetQuery(segment.Substring(query + 1));

            Type type = ViewRegistry.GetPageType(query < 0 ? segment : segment.Substring(0, query));
            var page = (Page)ViewRegistry.CreateView(type, _container);
            if (page.BindingContext == null && !page.IsSet(Mvvm.ViewModelLocator.AutowireViewModelProperty))
                Mvvm.ViewModelLocator.Autowire(page, page);
            if (page is NavigationPage navigationPage)
                PageUtilities.HandlePops(navigationPage);
            if (page is TabbedPage tabbedPage && pageParameters["selectedTab"] is string tab)
            {
                tabbedPage.CurrentPage = tabbedPage.Children.FirstOrDefault(child => ViewRegistry.GetPageName(child.GetType()) == tab)
                    ?? throw new ArgumentException($"{type.Name} has no tab '{tab}'.");
            }
            return (page, pageParameters);
        }

        /// <summary>
        /// Takes every popup, modal page and the main page off the screen; returns them.
        /// </summary>
        private static async Task<List<Page>> RemoveAllAsync()
        {
            var removed = new List<Page>();
            while (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                removed.Add(PopupNavigation.Instance.PopupStack.Last());
                await PopupNavigation.Instance.PopAsync();
            }

            Page mainPage = Application.Current.MainPage;
            if (mainPage != null)
            {
                while (mainPage.Navigation.ModalStack.Count > 0)
                    removed.Add(await mainPage.Navigation.PopModalAsync());
                removed.Add(mainPage);
            }
            return removed;
        }

        private static NavigationParameters Copy(INavigationParameters parameters, NavigationMode mode)
        {
            var copy = new NavigationParameters { Mode = mode };
            foreach (KeyValuePair<string, object> parameter in parameters ?? Enumerable.Empty<KeyValuePair<string, object>>())
                copy.Set(parameter.Key, parameter.Value);
            return copy;
        }
    }
}
