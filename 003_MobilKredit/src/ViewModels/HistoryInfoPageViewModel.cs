/*
 * Shows the details of one account history item passed in by navigation. Initialize reads the item
 * under AccountHistoryItemParam and builds the list rows with ListViewItemsSourceService, using
 * the end-of-credit-balance layout for that item type and the meal layout for every other type.
 */
using MobilKredit.Models;
using MobilKredit.Models.ListViewModels;
using MobilKredit.Services;
using Prism.Navigation;
using System.Collections.Generic;
using System.Linq;

namespace MobilKredit.ViewModels
{

    public class HistoryInfoPageViewModel : ViewModelBase, IInitialize
    {
        public const string AccountHistoryItemParam = "AccountHistoryItem";

        private readonly ListViewItemsSourceService _lwItemSourceService;
        private IGlobalInformation _globalInfo;

        #region Constructors
        public HistoryInfoPageViewModel(IGlobalInformation globalInfo, ListViewItemsSourceService lwItemSourceService,
            INavigationService navigationService) : base(navigationService)
        {
            GlobalInfo = globalInfo;
            _lwItemSourceService = lwItemSourceService;
            // Starts with an empty list so the view binds to a non-null list before Initialize
            // runs, or when the key is absent.
            HistoryItemInfoListView = new List<ListViewDataTemplateSource>();
        }
        #endregion

        #region Properties
        public IGlobalInformation GlobalInfo
        {
            get => _globalInfo;
            // The value is always stored, but a change is raised only for a non-null value, so
            // setting null is not announced.
            set
            {
                _globalInfo = value;

                if (_globalInfo == null)
                    return;

                RaisePropertyChanged(nameof(GlobalInfo));
            }
        }

        private AccountHistoryItem _selectedItem;
        public AccountHistoryItem SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        private List<ListViewDataTemplateSource> _historyItemInfoListView;
        public List<ListViewDataTemplateSource> HistoryItemInfoListView
        {
            get => _historyItemInfoListView;
            set => SetProperty(ref _historyItemInfoListView, value);
        }

        #endregion

        #region Methods
        public void Initialize(INavigationParameters parameters)
        {
            if (parameters.ContainsKey(AccountHistoryItemParam))
            {
                SelectedItem = (AccountHistoryItem)parameters[AccountHistoryItemParam];
                if (SelectedItem.ItemType == Symenex.Models.AccountHistoryItemType.EndCreditBalance)
                {
                    // ToList makes a List from the returned rows, as the property requires.
                    HistoryItemInfoListView = _lwItemSourceService.CreateEndCreditBalance(SelectedItem).ToList();
                }
                else
                {
                    HistoryItemInfoListView = _lwItemSourceService.CreateMeal(SelectedItem);
                }
            }
        }

        #endregion
    }
}
