/*
 * Backs the theme picker. Initialize builds one AppTheme entry for each offered theme, with five
 * sample colours read from the theme dictionaries. It adds the Fenritec entry only for two
 * operators and marks the stored theme green. Choosing an entry through SelectedTheme repaints the
 * markers and applies the theme through ThemeManager.ChangeTheme, which also stores it. On Android
 * it then restarts the app through the native service.
 */
using System.Collections.Generic;
using System.Linq;
using MobilKredit.Models;
using MobilKredit.Dependencies;
using MobilKredit.Theme;
using MobilKredit.Theme.Resources;
using Prism.Navigation;
using Xamarin.Forms;

namespace MobilKredit.ViewModels
{
    public class ThemesPageViewModel : ViewModelBase, IInitialize
    {
        private readonly IGlobalInformation _globalInformation;
        private List<AppTheme> _themes;
        private AppTheme _selectedTheme;

        public ThemesPageViewModel(IGlobalInformation globalInformation, INavigationService navigationService)
            : base(navigationService)
        {
            _globalInformation = globalInformation;


        }

        public List<AppTheme> Themes
        {
            get => _themes;
            set => SetProperty(ref _themes, value);
        }

        public AppTheme SelectedTheme
        {
            get => _selectedTheme;

            set
            {
                // Clears the mark on the previous selection before the new one is marked.
                // OnThemeSelected repaints every entry again afterwards, which also clears the
                // green mark that Initialize set on the stored theme.
                if(SelectedTheme != null)
                    SelectedTheme.SelectedColor = Xamarin.Forms.Color.White;

                if (value != null)
                    value.SelectedColor = Xamarin.Forms.Color.Green;
                SetProperty(ref _selectedTheme, value);
                // OnThemeSelected runs whenever a non-null value is assigned, even the current
                // one, because it does not depend on SetProperty's result. Assigning null only
                // clears the old mark.
                if (value != null)
                {

                    OnThemeSelected(value);

                }


            }
        }
        private void OnThemeSelected(AppTheme selectedTheme)
        {

            // Each ThemeId appears once in Themes, so matching by id marks exactly one entry
            // green.
            foreach (var theme in Themes)
            {
                theme.SelectedColor = Xamarin.Forms.Color.White;
                if (theme.ThemeId == selectedTheme.ThemeId)
                {
                    theme.SelectedColor = Xamarin.Forms.Color.Green;
                }
            }

            // ChangeTheme swaps the merged dictionaries and stores the choice before the Android
            // restart is requested, so the choice is already stored when the restart happens.
            MobilKredit.Theme.ThemeManager.ChangeTheme(selectedTheme.ThemeId);

            // No restart is requested on other platforms; there the swapped dictionaries alone
            // change the look.
            if (Device.RuntimePlatform == Device.Android)
                DependencyService.Get<INativeServices>().RestartApp();
        }
        public void Initialize(INavigationParameters parameters)
        {


            var theme = ThemeManager.CurrentTheme();

            // The Symenex entry takes its swatches from SymenexDarkTheme in reverse key order
            // (Color5 to Color1), and the SymenexDark entry takes them from SymenexTheme.
            var symenexDarkTheme = new SymenexDarkTheme();
            var symenexTheme = new SymenexTheme();
            var darkTheme = new DarkTheme();

            Themes = new List<AppTheme>()
            {
                
                new AppTheme()
                {
                    ThemeId = ThemeManager.Themes.Symenex,
                    Color1 = (Xamarin.Forms.Color)(symenexDarkTheme["Color5"]),
                    Color2 = (Xamarin.Forms.Color)(symenexDarkTheme["Color4"]),
                    Color3 = (Xamarin.Forms.Color)(symenexDarkTheme["Color3"]),
                    Color4 = (Xamarin.Forms.Color)(symenexDarkTheme["Color2"]),
                    Color5 = (Xamarin.Forms.Color)(symenexDarkTheme["Color1"]),
                    SelectedColor = Xamarin.Forms.Color.White
                },
                new AppTheme()
                {
                    ThemeId = ThemeManager.Themes.SymenexDark,
                    Color1 = (Xamarin.Forms.Color)(symenexTheme["Color1"]),
                    Color2 = (Xamarin.Forms.Color)(symenexTheme["Color2"]),
                    Color3 = (Xamarin.Forms.Color)(symenexTheme["Color3"]),
                    Color4 = (Xamarin.Forms.Color)(symenexTheme["Color4"]),
                    Color5 = (Xamarin.Forms.Color)(symenexTheme["Color5"]),
                    SelectedColor = Xamarin.Forms.Color.White
                },
                new AppTheme()
                {
                    ThemeId = ThemeManager.Themes.Dark,
                    Color1 = (Xamarin.Forms.Color)(darkTheme["Color1"]),
                    Color2 = (Xamarin.Forms.Color)(darkTheme["Color2"]),
                    Color3 = (Xamarin.Forms.Color)(darkTheme["Color3"]),
                    Color4 = (Xamarin.Forms.Color)(darkTheme["Color4"]),
                    Color5 = (Xamarin.Forms.Color)(darkTheme["Color5"]),
                    SelectedColor = Xamarin.Forms.Color.White
                }
            };

            // ToLower makes the operator check ignore case, so "Fenritec" and "LORBEBEX" both
            // qualify.
            if (_globalInformation.Operator.Key.ToLower() == "fenritec" || _globalInformation.Operator.Key.ToLower() == "lorbebex")
            {
                var fenritecTheme = new FenritecTheme();
               
                


                // Themes is a plain List, so this Add raises no property change. The entry is
                // still in the list before defaultTheme is looked up.
                Themes.Add( new AppTheme()
                {
                    ThemeId = ThemeManager.Themes.FenritecTheme,
                    Color1 = (Xamarin.Forms.Color)(fenritecTheme["Color1"]),
                    Color2 = (Xamarin.Forms.Color)(fenritecTheme["Color2"]),
                    Color3 = (Xamarin.Forms.Color)(fenritecTheme["Color3"]),
                    Color4 = (Xamarin.Forms.Color)(fenritecTheme["Color4"]),
                    Color5 = (Xamarin.Forms.Color)(fenritecTheme["Color5"]),
                    SelectedColor = Xamarin.Forms.Color.White

                });
            }
            // If the stored theme is not in this list, for example FenritecTheme for another
            // operator or Light, FirstOrDefault returns null and no theme is marked.
            var defaultTheme = Themes.FirstOrDefault(x => x.ThemeId == ThemeManager.CurrentTheme());

            // Green marks the active entry, and every entry starts out White.
            if (defaultTheme != null)
                defaultTheme.SelectedColor = Xamarin.Forms.Color.Green;

        }
    }
 
}
