/*
 * Backs a Prism dialog that lists strings and returns the one tapped. OnDialogOpened fills Values
 * from the "DataValue" parameter and Title from "TitleValue". Tapping an item or closing raises
 * RequestClose with a "ReturnValue" entry that holds the tapped string or null. The Prism dialog
 * service acts on RequestClose by closing the dialog and handing those parameters to the caller.
 * DialogItem wraps each string, so a bound row updates when its Value changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services.Dialogs;

namespace MobilKredit.ViewModels.PopUp
{
    public class DialogItem : BindableBase
    {
        private string _value;

        public DialogItem(string value)
        {
            Value = value;
        }

        public string Value
        {
            get => _value;
            set
            {

                // Equal strings, two nulls included, raise no change notification.
                if (_value == value) return;
                _value = value; RaisePropertyChanged(); }
        }


    }

    public class CustomDialogViewModel : ViewModelBase, IDialogAware
    {
        public static string ReturnArgumentParam = "ReturnValue";
        public static string DataArgumentParam = "DataValue";
        public static string TitleArgumentParam = "TitleValue";

        private ObservableCollection<DialogItem> _values;
        private string _title;


        public CustomDialogViewModel(INavigationService navigationService) : base(navigationService)
        {
            CloseCommand = new DelegateCommand(Close);
            ItemTappedCommand = new DelegateCommand<string>(ItemTapped);
            // Starts empty, so a dialog opened without DataValue shows no rows instead of binding
            // to null.
            Values = new ObservableCollection<DialogItem>();
        }

        public DelegateCommand CloseCommand { get; }
        public DelegateCommand<string> ItemTappedCommand { get; }

        public ObservableCollection<DialogItem> Values
        {
            get => _values;

            // Equals compares the collections by reference, so a new collection holding the same
            // strings still raises a change.
            set { if (Equals(_values, value)) return; _values = value; RaisePropertyChanged(); }
        }
        public string Title
        {
            get => _title;
            set=>SetProperty(ref _title, value);
        

        }

        public bool CanCloseDialog() => true;



        public void OnDialogClosed()
        {

        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // The type checks run in this order: List<string>, then string[], then a single
            // string, which becomes a one-row list. Any other type, or a null value under the key,
            // throws ArgumentException.
            if (parameters.ContainsKey(DataArgumentParam))
            {
                var listData = parameters[DataArgumentParam] as System.Collections.Generic.List<string>;

                if (listData != null)
                {
                    Values = new ObservableCollection<DialogItem>(listData.Select(s=>new DialogItem(s)));
                }
                else
                {
                    var arrayData = parameters[DataArgumentParam] as string[];
                    if (arrayData != null)
                    {
                        Values = new ObservableCollection<DialogItem>(arrayData.Select(s => new DialogItem(s)));
                    }
                    else
                    {
                        var value = parameters[DataArgumentParam] as string;
                        if (value != null)
                        {
                            Values = new ObservableCollection<DialogItem>() { new DialogItem(value)};
                        }
                        else
                        {
                            throw new ArgumentException("Parameter 'Data' musi byt typu List<string> alebo string[]");
                        }
                    }
                }
            }

            if (parameters.ContainsKey(TitleArgumentParam))
            {
                // The as-cast turns a title that is not a string into null instead of throwing.
                Title = parameters[TitleArgumentParam] as string;
            }
        }

        public event Action<IDialogParameters> RequestClose;

        protected virtual void OnRequestClose(IDialogParameters parameters)
        {
            RequestClose?.Invoke(parameters);
        }

        /// <summary>
        /// The tapped string arrives as the command parameter and goes back unchanged under
        /// ReturnValue.
        /// </summary>
        private void ItemTapped(string selectedItem)
        {
            var param = new DialogParameters();
            param.Add(ReturnArgumentParam, selectedItem);
            OnRequestClose(param);
        }
        private void Close()
        {
            var param = new DialogParameters();
            // A null ReturnValue lets a caller tell a close from a tap, as long as no listed item
            // is itself null.
            param.Add(ReturnArgumentParam, null);
            OnRequestClose(param);
        }

     
    }
}
