/*
 * Backs the main page: on initialisation it loads the ordering dates through the task queue into
 * the shared GlobalInfo object. A network error is swallowed, leaving the dates as they were, and
 * the busy state is ended in every case. The queue is disposed when the view model is destroyed.
 */
using System.Collections.ObjectModel;
using System.Resources;
using System.Threading.Tasks;
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Resources;
using MobilKredit.Services;
using Prism.Navigation;
using Xamarin.Forms;
using static Xamarin.Forms.Device;

namespace MobilKredit.ViewModels
{
    public class MainPageViewModel : ViewModelBase, IInitializeAsync
    {
        private readonly OperatorService _operatorService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private IGlobalInformation _globalInfo;
        private ObservableCollection<ContentPage> _childrenList;

        public IGlobalInformation GlobalInfo
        {
            get => _globalInfo;
            set => SetProperty(ref _globalInfo, value);
        }

        public ObservableCollection<ContentPage> ChildrenList
        {
            get => _childrenList;
            set => SetProperty(ref _childrenList, value);
        }

        public MainPageViewModel(IGlobalInformation globalInfo, INavigationService navigationService, OperatorService operatorService, ViewModelTasksExecutioner viewModelTasksExecutioner)
            : base(navigationService)
        {
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _operatorService = operatorService;
            GlobalInfo = globalInfo;
        }

        public async Task InitializeAsync(INavigationParameters parameters)
        {
            BeginUpdate();
            try
            {
                // The dates are stored on the shared GlobalInfo, not on this view model, so they
                // are still there after this page is destroyed.
                GlobalInfo.Dates = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(_operatorService.GetOrderingDatesAsync);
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
            // The task queue is owned by this view model and is released together with it.
            _viewModelTasksExecutioner.Dispose();
        }
    }
}
