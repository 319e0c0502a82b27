/*
 * Shows the picture of one menu item. InitializeAsync takes the MenuItem passed under MenuParam,
 * caps the shared App.ScreenWidth at App.MAX_SIZE_ICON and asks the operator service for the image
 * at that width through the task queue. The returned bytes become an ImageSource, a network error
 * shows a font-icon placeholder instead, and a null result leaves ImageSource unchanged. The queue
 * is disposed with the view model.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Symenex.Common.Utils;
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Services;
using Prism.Navigation;
using Xamarin.Forms;
using MenuItem = MobilKredit.Models.MenuItem;

namespace MobilKredit.ViewModels
{
    public class MenuInfoImagePageViewModel : ViewModelBase, IInitializeAsync
    {
        public const string MenuParam = "MenuParam";

        private OperatorService _operatorService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private ImageSource _imageSource;
        private MenuItem _selectedItemMenu;

        public ImageSource ImageSource
        {
            get => _imageSource;
            set
            {
                if (_imageSource == value)
                    return;

                _imageSource = value;
                RaisePropertyChanged();
            }
        }

        public MenuItem SelectedItemMenu
        {
            get => _selectedItemMenu;
            set
            {
                if (value == null)
                    return;

                if (value == _selectedItemMenu)
                    return;

                _selectedItemMenu = value;
                RaisePropertyChanged();
            }
        }

        public MenuInfoImagePageViewModel(INavigationService navigationService, OperatorService operatorService, ViewModelTasksExecutioner viewModelTasksExecutioner) : base(navigationService)
        {
            _operatorService = operatorService;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
        }

        public async Task InitializeAsync(INavigationParameters parameters)
        {
            if (parameters.ContainsKey(MenuParam))
            {
                SelectedItemMenu = (MenuItem)parameters[MenuParam];
            }
            if (SelectedItemMenu != null)
            {
                // App.ScreenWidth itself is lowered, so the cap stays in force for every later
                // reader of that static value, not just for this request.
                if (App.ScreenWidth > App.MAX_SIZE_ICON) 
                {
                    App.ScreenWidth = App.MAX_SIZE_ICON;
                }
                BeginUpdate();

                try
                {
                    // The lambda receives the queue's cancellation token and forwards it together
                    // with the item's id and the capped width.
                    var streamImage = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(async token => await _operatorService.GetMenuImageAsync(SelectedItemMenu.IdMenuItem, token, App.ScreenWidth, 0, 3));

                    if (streamImage != null)
                        ImageSource = ImageSource.FromStream(() => new MemoryStream(streamImage));
                }
                catch (NetworkErrorException)
                {
                    // The placeholder glyph is drawn with the font family from the
                    // IconFontFamilySolid application resource, and finally still ends the busy
                    // state.
                    ImageSource = new FontImageSource
                    {
                        Glyph = FontAwesomeIcons.Image,
                        FontFamily = Application.Current.Resources["IconFontFamilySolid"].ToString()
                    };
                }
                finally 
                {
                    EndUpdate();
                }
            }
        }

        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }
    }
}
