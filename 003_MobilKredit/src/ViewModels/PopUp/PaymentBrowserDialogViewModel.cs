/*
 * Prism dialog view model that takes the "Url" dialog parameter and exposes it as PaymentHtml for
 * the view to bind to.
 */
using System;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services.Dialogs;

namespace MobilKredit.ViewModels.PopUp
{
    public class PaymentBrowserDialogViewModel : ViewModelBase, IDialogAware
    {
        

 

        private string _paymentHtml;


        public PaymentBrowserDialogViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

      
        public string PaymentHtml
        {
            get => _paymentHtml;
            set => SetProperty(ref _paymentHtml, value);
        }

        public bool CanCloseDialog() => true;



        public void OnDialogClosed()
        {

        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // The BeginUpdate/EndUpdate pair raises IsBusy to true and back to false around the
            // assignment, all within this synchronous call.
            BeginUpdate();
            if (parameters.ContainsKey("Url"))
            {
                PaymentHtml =parameters.GetValue<string>("Url");
                

            }

            EndUpdate();

        }

        public event Action<IDialogParameters> RequestClose;

        protected virtual void OnRequestClose(IDialogParameters parameters)
        {
            RequestClose?.Invoke(parameters);
        }
       
    }
}
