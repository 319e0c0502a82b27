using System;
using System.Collections.ObjectModel;
using MobilKredit.Enums;
using MobilKredit.Models;
using MobilKredit.Services;
using Prism.Commands;
using Prism.Logging;
using Prism.Navigation;
using Prism.Services;

namespace MobilKredit.ViewModels
{
    public partial class ReceiptsPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Sets the title, the default date range and all commands; no data is loaded here.
        /// </summary>
        public ReceiptsPageViewModel(IPageDialogService pageDialogService, SmsMessagesService smsMessagesService, ILoggerFacade logger, INavigationService navigationService)
            : base(pageDialogService, smsMessagesService, logger, navigationService)
        {
            Title = "Računi";

            // DateMax starts at today's midnight, since DateTime.Today has no time part.
            DateMax = System.DateTime.Today;
            // The default range spans the last six months up to today; e.g. on 15 March it starts
            // on 15 September of the previous year.
            DateMin = System.DateTime.Today.AddMonths(-6);

            // The picked date passed by the command is ignored; DatePicker only receives which
            // bound to change.
            SelectNewDateTimeMinCommand = new DelegateCommand<DateTime?>(async (DateTime? dateTime) => await DatePicker(DateSelection.Min));
            SelectNewDateTimeMaxCommand = new DelegateCommand<DateTime?>(async (DateTime? dateTime) => await DatePicker(DateSelection.Max));

            RefreshCommand = new DelegateCommand(async () => await RefreshAllAsync());

            SelectUserCommand = new DelegateCommand(async () => await SelectUser());
        }

        private DateTime dateMin;
        public DateTime DateMin { get { return dateMin; } set { SetProperty(ref dateMin, value); } }

        private DateTime dateMax;
        public DateTime DateMax { get { return dateMax; } set { SetProperty(ref dateMax, value); } }

        public DelegateCommand<DateTime?> SelectNewDateTimeMinCommand { get; }
        public DelegateCommand<DateTime?> SelectNewDateTimeMaxCommand { get; }

        private bool isRefreshing;
        public bool IsRefreshing { get => isRefreshing; set => SetProperty(ref isRefreshing, value); }

        /// <summary>
        /// Unlike the other commands this one has a setter, so it can be replaced after
        /// construction.
        /// </summary>
        public DelegateCommand RefreshCommand { get; set; }

        /// <summary>
        /// Starts as an empty collection so bindings never see null before the first refresh.
        /// </summary>
        private ObservableCollection<SalesSlipItem> receipts = new ObservableCollection<SalesSlipItem>();
        public ObservableCollection<SalesSlipItem> Receipts { get => receipts; set => SetProperty(ref receipts, value); }

        public DelegateCommand SelectUserCommand { get; }

        private bool isBusy;
        public bool IsBusy { get => isBusy; set => SetProperty(ref isBusy, value); }

        private string loadingText = string.Empty;
        public string LoadingText { get => loadingText; set => SetProperty(ref loadingText, value); }

        private bool isRetryButtonVisible = false;
        public bool IsRetryButtonVisible { get => isRetryButtonVisible; set => SetProperty(ref isRetryButtonVisible, value); }

        private string informationText = string.Empty;
        public string InformationText { get => informationText; set => SetProperty(ref informationText, value); }
    }
}
