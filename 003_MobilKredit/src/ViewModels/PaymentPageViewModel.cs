/*
 * Lets the user pick an amount to charge and starts a payment for it. Quick-amount buttons add to
 * Amount, and ValidateAmount clamps it to the range 1 to 10,000. CreatePaymentAsync sends the
 * amount and the two-letter UI language to the ordering service through the task executioner. It
 * then opens the returned redirect URL in the "PaymentBrowserDialog" dialog. The two known error
 * types become InformationText, and a completed payment clears it.
 */
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Services;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using System.Threading.Tasks;

namespace MobilKredit.ViewModels
{
    public class PaymentPageViewModel : ViewModelBase
    {
        private readonly IGlobalInformation _globalInformation;
        private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
        private readonly OrderingService _orderingService;
        private readonly IDialogService _dialogService;
        private string _currencySymbol;
        private decimal _amount;
        /// <summary>
        /// Inclusive bounds enforced by ValidateAmount; Amount starts at MinimumValue.
        /// </summary>
        public decimal MaximumValue { get;} = 10_000;
        public decimal MinimumValue { get;} = 1;

        public PaymentPageViewModel(INavigationService navigationService,
                                    IGlobalInformation globalInformation,
                                    ViewModelTasksExecutioner viewModelTasksExecutioner,
                                    OrderingService orderingService,
                                    IDialogService dialogService) : base(navigationService)
        {
            _globalInformation = globalInformation;
            _viewModelTasksExecutioner = viewModelTasksExecutioner;
            _orderingService = orderingService;
            _dialogService = dialogService;
            CreatePaymentCommand = new DelegateCommand(async () => await CreatePaymentAsync());
            AmountButtonCommand = new DelegateCommand<string>(AmountButton);
            ValidateAmountCommand = new DelegateCommand(ValidateAmount);
            // Read once at construction, so later changes to the system settings do not reach this
            // property.
            CurrencySymbol = globalInformation.SystemSettings.CurrencySymbol;
            Amount = MinimumValue;
        }

        public DelegateCommand CreatePaymentCommand { get; }
        public DelegateCommand<string> AmountButtonCommand { get; }

        public DelegateCommand ValidateAmountCommand { get; }

        public string CurrencySymbol
        {
            get => _currencySymbol;
            set
            {
                if (_currencySymbol == value) return;
                _currencySymbol = value;
                RaisePropertyChanged(nameof(CurrencySymbol));
            }
        }

        public decimal Amount
        {
            get => _amount;
            set
            {
                if (_amount == value) return;
                _amount = value;
                RaisePropertyChanged(nameof(Amount));
            }
        }

        protected override void DestroyInt()
        {
            base.DestroyInt();
            // The injected executioner is disposed together with this view model.
            _viewModelTasksExecutioner.Dispose();
        }

        /// <summary>
        /// Adds the parsed value to the current amount rather than replacing it: Amount 50 and
        /// button "20" give 70. Text that does not parse under the current culture is ignored, and
        /// no clamping happens here.
        /// </summary>
        private void AmountButton(string amountText)
        {
            if (decimal.TryParse(amountText, out decimal value))
            {
                Amount += value;
            }
        }

        /// <summary>
        /// Clamps to the bounds: 12,500 becomes 10,000 and 0 becomes 1. A value already at a bound
        /// is reassigned unchanged, and the setter's equality check suppresses the notification.
        /// </summary>
        private void ValidateAmount()
        {
            if (Amount >= MaximumValue)
            {
                Amount = MaximumValue;
            }
            if (Amount <= MinimumValue)
            {
                Amount = MinimumValue;
            }
        }

        private async Task CreatePaymentAsync()
        {
            BeginUpdate();
            try
            {
                // Amount and language are queued through the executioner to ChargeAccountAsync;
                // the result carries the RedirectUrl opened next.
                PaymentItemModel paymentItemModel = await _viewModelTasksExecutioner.ExecuteTaskWithQueue(Amount, _globalInformation.Language.TwoLetterISOLanguageName,
                                                                                                           _orderingService.ChargeAccountAsync);
                await _dialogService.ShowDialogAsync("PaymentBrowserDialog", new DialogParameters { { "Url", paymentItemModel.RedirectUrl } });
                // Cleared only after the dialog returns, so an earlier error message stays visible
                // while the browser dialog is open.
                InformationText = string.Empty;
            }
            catch (ChargeAccountIsNotValidException e)
            {
                // Only these two exception types become messages; any other propagates out of the
                // command after EndUpdate runs.
                InformationText = e.Message;
            }
            catch (NetworkErrorException e)
            {
                InformationText = e.Message;
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
