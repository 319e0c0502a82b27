/*
 * Shows the details of one menu item. InitializeAsync takes the MenuItem passed under MenuParam,
 * fetches its detail entries through the task queue and exposes them as MenuDetails.
 * OpenLinkCommand opens a detail's supplier address with the platform launcher. Both setters
 * ignore null and unchanged values, so a failed or null fetch keeps the earlier state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Services;
using Prism.Commands;
using Prism.Navigation;
using Xamarin.Essentials;

namespace MobilKredit.ViewModels
{
    public class MenuInfoDetailPageViewModel : ViewModelBase, IInitializeAsync
    {
        public const string MenuParam = "MenuParam";

        private readonly OperatorService _operatorService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private MenuItem _selectedItemMenu;
        private IEnumerable<MenuDetailItem> _menuDetails; 
        public DelegateCommand<MenuDetailItem> OpenLinkCommand { get; set; }

        public MenuItem SelectedItemMenu
        {
            get => _selectedItemMenu;
            set
            {
                // Null is ignored, so a missing parameter leaves any earlier item in place and no
                // change is raised.
                if (value == null)
                    return;

                if (value == _selectedItemMenu)
                    return;

                _selectedItemMenu = value;
                RaisePropertyChanged();
            }
        }

        public IEnumerable<MenuDetailItem> MenuDetails
        {
            get => _menuDetails;
            set
            {
                if (value == null)
                    return;

                if (value == _menuDetails)
                    return;

                _menuDetails = value;
                RaisePropertyChanged();
            }
        }
        
        public MenuInfoDetailPageViewModel(OperatorService operatorService, INavigationService navigationService, ViewModelTasksExecutioner viewModelTasksExecutioner) : base(navigationService) 
        {
            _operatorService = operatorService;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            OpenLinkCommand = new DelegateCommand<MenuDetailItem>(async (selectedItem) => await OpenLink(selectedItem));
        }

        public async Task InitializeAsync(INavigationParameters parameters)
        {
            if (parameters.ContainsKey(MenuParam))
            {
                SelectedItemMenu = (MenuItem)parameters[MenuParam];
            }
            BeginUpdate();
            try
            {
                // Without a menu item no request is made and MenuDetails stays null. A network
                // error is swallowed, and finally still ends the busy state.
                if (SelectedItemMenu != null)
                {
                 MenuDetails = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(SelectedItemMenu.IdMenuItem, _operatorService.GetMenuDetailAsync);
                }
            }
            catch (NetworkErrorException)
            {
            }
            finally
            {
                EndUpdate();
            }

        }

        protected override void DestroyInt()
        {
            base.DestroyInt();
            _viewModelTasksExecutioner.Dispose();
        }


        private static async Task OpenLink(MenuDetailItem selectedItem)
        {
            // Only absolute, well-formed addresses are opened. A relative one such as "menu/1"
            // does nothing, and the result of TryOpenAsync is ignored.
            if (Uri.IsWellFormedUriString(selectedItem.SupplierUrl, UriKind.Absolute))
            {
                await Launcher.TryOpenAsync(new Uri(selectedItem.SupplierUrl));
            }
        }
    }
}
