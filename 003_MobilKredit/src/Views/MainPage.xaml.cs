/*
 * Builds the app's main tab bar from the tabs declared in XAML, then removes tabs according to
 * system settings fetched from the service locator. Each disabled feature drops the tab whose
 * ToString text contains the matching page name. When ordering is blocked, only the menu and
 * history tabs are kept.
 */
using System;
using System.Linq;
using CommonServiceLocator;
using MobilKredit.Models;
using Ordering.Domain.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : TabbedPage
    {
        public MainPage()
        {
            InitializeComponent();

            // Settings are read only here in the constructor, so later changes to them do not
            // alter the tabs already built.
            var globalInformation = ServiceLocator.Current.GetInstance<IGlobalInformation>();
            if (globalInformation.SystemSettings.CampaignMode == CampaignMode.Disabled)
            {
                // Tabs are found by the page's ToString text, which by default is its type name.
                var item = Children.FirstOrDefault(x => x.ToString().Contains("RatingPage"));
                Children.Remove(item);
            }
            if (!globalInformation.SystemSettings.IsReceivables)
            {
                var item = Children.FirstOrDefault(x => x.ToString().Contains("AccommodationReceivablesPage"));
                Children.Remove(item);
            }
            if (!globalInformation.SystemSettings.SalesSupport)
            {
                var item = Children.FirstOrDefault(x => x.ToString().Contains("ReceiptsPage"));
                Children.Remove(item);
            }
            if (globalInformation.SystemSettings.CanNotOrder)
            {
                var menuItem = Children.FirstOrDefault(x => x.ToString().Contains("MenuPage"));
                var history = Children.FirstOrDefault(x => x.ToString().Contains("HistoryPage"));
                // This check runs last, so it overrides the earlier removals: the tab list is
                // cleared and rebuilt with MenuPage first, then HistoryPage.
                Children.Clear();
                Children.Add(menuItem);
                Children.Add(history);
            }
        }
    }
}
