using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Services;
using Prism.Navigation;
using System.Threading.Tasks;

namespace MobilKredit.ViewModels
{
    /// <summary>
    /// One message from the list on UserInfoPage: its sender, date and text. An unread message is
    /// marked read on the server when it is opened, and the read date it gets is written into the
    /// message, so the list shows it read.
    /// </summary>
    public class SmsMessageDetailPageViewModel : ViewModelBase, IInitializeAsync
    {
        public const string SelectedMessageParam = "SelectedMessageParam";

        private readonly SmsMessagesService _smsMessagesService;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private readonly IToastMessageService _toastMessageService;
        private SmsMessages _selectedMessage;

        public SmsMessageDetailPageViewModel(INavigationService navigationService, SmsMessagesService smsMessagesService,
            ViewModelTasksExecutioner viewModelTasksExecutioner, IToastMessageService toastMessageService) : base(navigationService)
        {
            _smsMessagesService = smsMessagesService;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _toastMessageService = toastMessageService;
        }

        public SmsMessages SelectedMessage
        {
            get => _selectedMessage;
            set => SetProperty(ref _selectedMessage, value);
        }

        /// <summary>
        /// A message already read keeps its read date: nothing is sent for it.
        /// </summary>
        public async Task InitializeAsync(INavigationParameters parameters)
        {
            SelectedMessage = parameters.GetValue<SmsMessages>(SelectedMessageParam);
            if (SelectedMessage == null || SelectedMessage.ReadDate != null)
                return;

            BeginUpdate();
            try
            {
                SelectedMessage.ReadDate = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(
                    token => _smsMessagesService.SetMessageReadAsync(SelectedMessage.Id, true, token));
            }
            catch (NetworkErrorException ex)
            {
                _toastMessageService.LongAlert(ex.Message);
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
    }
}
