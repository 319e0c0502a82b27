/*
 * Common base for the view models. It holds the navigation service, a busy counter behind IsBusy
 * and LoadingText, and an InformationText message. It also offers a Destroy hook that subclasses
 * extend through DestroyInt.
 */
using MobilKredit.Exceptions;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;

namespace MobilKredit.ViewModels
{
    using Resources = MobilKredit.Resources.MobilKredit;

    public abstract class ViewModelBase : BindableBase, IDestructible
    {
        private int _updatesRunning;
        private string _informationText;

        protected INavigationService NavigationService { get; }

        protected ViewModelBase(INavigationService navigationService)
        {
            NavigationService = navigationService;
        }

        /// <summary>
        /// A counter rather than a flag, so overlapping work nests: two BeginUpdate calls and one
        /// EndUpdate leave 1, and IsBusy stays true.
        /// </summary>
        public bool IsBusy => UpdatesRunning != 0;

        private int UpdatesRunning
        {
            get => _updatesRunning;
            set
            {
                _updatesRunning = value;
                RaisePropertyChanged(nameof(IsBusy));
                RaisePropertyChanged(nameof(LoadingText));
                // Each change notifies IsBusy and LoadingText and lets subclasses refresh their
                // commands' CanExecute through the ChangeCanExecuteCommands hook.
                ChangeCanExecuteCommands();
            }
        }

        public string InformationText
        {
            get => _informationText;
            protected set
            {
                if (_informationText == value)
                    return;

                _informationText = value;
                RaisePropertyChanged();
            }
        }

        public string LoadingText => IsBusy ? Resources.Loading : "";

        protected void BeginUpdate()
        {
            InformationText = null;
            UpdatesRunning++;
        }
        protected void EndUpdate()
        {
            UpdatesRunning--;
        }
        public void Destroy()
        {
            DestroyInt();
        }
        protected virtual void DestroyInt() { }
        protected virtual void ChangeCanExecuteCommands() { }
    }
}
