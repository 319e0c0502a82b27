/*
 * Holds one accommodation receivable passed in by navigation and turns it into rows for a list
 * view. Initialize reads the item under AccommodationReceivablesItemParam, stores it in
 * SelectedItem and asks ListViewItemsSourceService to build the rows; without that key both
 * properties stay null.
 */
using MobilKredit.Models;
using MobilKredit.Models.ListViewModels;
using MobilKredit.Services;
using Prism.Navigation;
using System.Collections.Generic;

namespace MobilKredit.ViewModels
{
    public class AccommodationReceivablesDetailPageViewModel : ViewModelBase, IInitialize
    {
        /// <summary>
        /// Navigation key shared with the list page, which sets it in ItemTapped; renaming it here
        /// changes both sides.
        /// </summary>
        public const string AccommodationReceivablesItemParam = "AccommodationReceivablesItemParam";
        private readonly ListViewItemsSourceService _lwItemSourceService;
        private AccommodationReceivables _selectedItem;
        private List<ListViewDataTemplateSource> _accommodationReceivablesItemListView;

        public AccommodationReceivablesDetailPageViewModel(ListViewItemsSourceService lwItemSourceService, INavigationService navigationService) : base(navigationService)
        {
            _lwItemSourceService = lwItemSourceService;
        }

        public AccommodationReceivables SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        public List<ListViewDataTemplateSource> AccommodationReceivablesItemListView
        {
            get => _accommodationReceivablesItemListView;
            set => SetProperty(ref _accommodationReceivablesItemListView, value);
        }

        #region Methods
        public void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey(AccommodationReceivablesItemParam))
            {
                SelectedItem = (AccommodationReceivables)parameters[AccommodationReceivablesItemParam];
                // Built from SelectedItem after it has been set, so the rows describe the item
                // just received.
                AccommodationReceivablesItemListView = _lwItemSourceService.CreateAccommodationReceivables(SelectedItem);
            }
        }

        #endregion
    }
}
