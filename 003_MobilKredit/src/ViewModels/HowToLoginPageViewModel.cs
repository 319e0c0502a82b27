/*
 * Shows an installation's login instructions as themed HTML in a web view and points the server
 * configuration at that installation's server URL. Initialize takes the installation from the
 * Operator navigation parameter, and NextToLogin passes the same object on to the login page. The
 * hamburger command builds a map from titles to pages and opens a custom popup. When the popup
 * navigates back, OnNavigatedTo looks up the chosen title in that map and navigates to its page,
 * so HamburgerAction must run before such a return.
 */
using Symenex.Common;
using Symenex.Common.Services.Http;
using MobilKredit.Extensions;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Theme;
using Prism.Commands;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.ViewModels
{
    public class HowToLoginPageViewModel : ViewModelBase, Prism.Navigation.IInitialize, Prism.Navigation.INavigationAware
    {
        public DelegateCommand NavigatingCommand { get; set; }
        public DelegateCommand NavigatedCommand { get; set; }

        private IServerConfigConfig _serverConfigProvider;
        private Xamarin.Forms.HtmlWebViewSource _webViewSource;
        public DelegateCommand HamburgerCommand { get; }
        public DelegateCommand NextToLoginCommand { get; }

        public HowToLoginPageViewModel(
            IServerConfigConfig serverConfigProvider,
            INavigationService navigationService) : base(navigationService)
        {
            this._serverConfigProvider = serverConfigProvider;
            // A placeholder, so SelectedOperator is not null when no Operator parameter is passed.
            SelectedOperator = new InstallationInfo();

            HamburgerCommand = new DelegateCommand(async () => await HamburgerAction());

            NextToLoginCommand = new DelegateCommand(async () => await NextToLogin());

            // NavigatingCommand and NavigatedCommand mark the web view as busy from the start of a
            // page load until it finishes.
            NavigatingCommand = new DelegateCommand(() =>
            {
                WebViewIsBusy = true;
            });
            NavigatedCommand = new DelegateCommand(() =>
            {
                WebViewIsBusy = false;
            });
        }

        public IGlobalInformation GlobalInfo
        {
            get { return _globalInfo; }
            set
            {
                SetProperty(ref _globalInfo, value);
            }
        }

        public InstallationInfo SelectedOperator
        {
            get { return _selectedOperator; }
            set
            {
                SetProperty(ref _selectedOperator, value);
            }
        }
        /// <summary>
        /// The navigation key under which the installation arrives here and is passed on to
        /// LoginPage.
        /// </summary>
        public const string OperatorParam = "Operator";

        private bool _webViewIsBusy;
        private const string PopUpNavigationPage = "PopUpNavigationPage";

        public bool WebViewIsBusy { get => _webViewIsBusy; set => SetProperty(ref _webViewIsBusy, value); }
        public Xamarin.Forms.HtmlWebViewSource WebViewSource { get => _webViewSource; set => SetProperty(ref _webViewSource, value); }

        public void Initialize(INavigationParameters parameters)
        {
            WebViewIsBusy = true;
            try
            {
                if (parameters.ContainsKey(OperatorParam))
                {
                    // A value that is not an InstallationInfo sets SelectedOperator to null, and
                    // the page content and server configuration are then left unchanged.
                    SelectedOperator = parameters[OperatorParam] as InstallationInfo;
                    if (SelectedOperator != null)
                        {
                        var colorHex = ThemeManager.GetColorHex("PageBackgroundColor");
                        var textColor = ThemeManager.GetColorHex("PrimaryTextColor1");
                        string htmlHead =
                            @"<html><head>
								<meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=1'></head><body><form>";

                        // HowToLoginInfo is inserted as HTML markup inside a div that uses the
                        // theme's background and text colors, so it renders in the app's current
                        // colors.
                        WebViewSource = new Xamarin.Forms.HtmlWebViewSource
                        {
                            Html = htmlHead + $"<div style=\"margin-top:20px;background-color:{colorHex};color:{textColor};word-wrap: break-word;\">"
                            + SelectedOperator.HowToLoginInfo + "</div>"
                        };
                        // Points the server configuration at the selected installation's URL
                        // before the user moves on to login.
                        _serverConfigProvider.Configure(SelectedOperator.ServerUrl);
                    }
                }
            }
            finally
            {
                // The busy flag is cleared here even if building the HTML or configuring the
                // server throws.
                WebViewIsBusy = false;
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            if (parameters.GetNavigationMode() == Prism.Navigation.NavigationMode.Back)
            {
                if (parameters.ContainsKey("ReturnValue"))
                {
                    // The only expected return value is the popup opened by HamburgerAction; any
                    // other ReturnValue throws.
                    switch (parameters["ReturnValue"] as string)
                    {
                        case PopUpNavigationPage:
                            // The chosen title comes back under the popup's name; a missing or
                            // non-string value ends handling without navigating.
                            string dictKey = parameters[PopUpNavigationPage] as string;
                            if (dictKey == null)
                                break;

                            // pages is filled only by HamburgerAction, and a title that is not in
                            // it makes the indexer throw KeyNotFoundException.
                            if (pages[dictKey] == "ProviderListPage")
                            {
                                INavigationParameters param = new NavigationParameters();
                                // Only ProviderListPage receives OtherProvider set to true.
                                param.Add("OtherProvider", true);
                                await NavigationService.NavigateAsync(pages[dictKey], param);
                            }
                            else
                            {
                                await NavigationService.NavigateAsync(pages[dictKey]);
                            }
                            break;
                        default:
                            throw ArgumentExceptionExtension.ArgumentException(new[] { PopUpNavigationPage });
                    }
                }
            };
        }

        /// <summary>
        /// BeginUpdate and EndUpdate wrap the navigation, and the finally block ends the update
        /// even when navigation throws.
        /// </summary>
        private async Task NextToLogin()
        {
            this.BeginUpdate();
            try
            {
                INavigationParameters param = new NavigationParameters();
                param.Add(HowToLoginPageViewModel.OperatorParam, SelectedOperator);
                await NavigationService.NavigateAsync("LoginPage", param);
            }
            finally
            {
                this.EndUpdate();
            }
        }

        private Dictionary<string, string> pages = null;
        private IGlobalInformation _globalInfo;
        private InstallationInfo _selectedOperator;

        private async Task HamburgerAction()
        {
            // The keys are localized titles shown in the popup. They must be distinct, because a
            // duplicate key makes the collection initializer throw ArgumentException.
            this.pages = new Dictionary<string, string>() {
                { MobilKredit.Resources.MobilKredit.About, "AboutPage" },
                { MobilKredit.Resources.MobilKredit.LoginManage, "LoginManagePage" },
                { MobilKredit.Resources.MobilKredit.ChangeProvider, "ProviderListPage" },
            };

            // The popup is identified by PopUpNavigationPage, the same name that OnNavigatedTo
            // matches in ReturnValue.
            await NavigationService.CustomPopUp(this.pages.Keys.ToArray(), PopUpNavigationPage);
        }
    }
}
