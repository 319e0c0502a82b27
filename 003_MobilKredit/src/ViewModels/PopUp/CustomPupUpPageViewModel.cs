/*
 * Backs a list popup page that is shown through Prism navigation, not through the dialog service.
 * Initialize reads the list, title, size, padding, row height and a return key from the navigation
 * parameters. Both commands navigate back with the result stored under that caller-chosen key, and
 * ReturnValue carries the key's name so the previous page knows where to look. A parameter that is
 * absent leaves its property at the value set in the constructor or at its default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Prism.Commands;

using Prism.Navigation;



namespace MobilKredit.ViewModels.PopUp
{
    public class CustomPupUpPageViewModel : ViewModelBase, IInitialize
    {
        public const string WithoutReturnValueParam = "WithoutReturnValueParam";
        public const string ReturnValueParam = "ReturnValue";
        public const string DataParam = "DataParam";
        public const string TitleParam = "TitleParam";
        public const string HeightParam = "HeightParam";
        public const string WidthParam = "WidthParam";
        public const string PaddingParam = "PaddingParam";
        public const string RowHeightParam = "RowHeightParam";
        public const string OnlyOneKindMealParam = "OnlyOneKindMealPram";
        private ObservableCollection<string> _listData;
        private string _title;
        private bool _showSepareTopBox;
        private int _height;
        private int _width;
        private int _padding;
        private int _rowHeight;
        /// <summary>
        /// Name of the parameter under which the result goes back; it stays null until Initialize
        /// finds ReturnValue.
        /// </summary>
        private string _returnValueKey;

  

        public CustomPupUpPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            Title = "";
            ShowSepareTopBox = false;
            CloseCommand = new DelegateCommand(async () =>
            {
                // Closing sends the same two entries as a tap, but with null as the result.
                var parameters = new NavigationParameters();
                parameters.Add(ReturnValueParam, _returnValueKey);
                parameters.Add(_returnValueKey, null);
                await NavigationService.GoBackAsync(parameters);
            });

            ItemTappedCommand = new DelegateCommand<string>(async (selectedItem) =>
            {
                // Example: if the caller passed ReturnValue "Meal" and the user taps "Soup", the
                // previous page receives ReturnValue = "Meal" and Meal = "Soup".
                var parameters = new NavigationParameters();
                parameters.Add(ReturnValueParam, _returnValueKey);
                parameters.Add(_returnValueKey,  selectedItem);
                await NavigationService.GoBackAsync(parameters);
            });

        }

        public DelegateCommand CloseCommand { get; }
        public DelegateCommand<string> ItemTappedCommand { get; }

        public ObservableCollection<string> ListData
        {
            get => _listData;
            private set => SetProperty(ref _listData, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public bool ShowSepareTopBox
        {
            get => _showSepareTopBox;
            set => SetProperty(ref _showSepareTopBox, value);
        }


        public int Height
        {
            get => _height;
            set => SetProperty(ref _height, value);
        }

        public int Width
        {
            get => _width;
            set => SetProperty(ref _width, value);
        }

        public int Padding
        {
            get => _padding;
            set => SetProperty(ref _padding, value);
        }

        public int RowHeight
        {
            get => _rowHeight;
            set => SetProperty(ref _rowHeight, value);
        }


        public void Initialize(INavigationParameters parameters)
        {
            // Reset first, so an instance opened without DataParam shows an empty list.
            ListData = new ObservableCollection<string>();
            if (parameters.ContainsKey(DataParam))
            {
                // Only List<string> or string[] is accepted; unlike CustomDialogViewModel, a
                // single string throws ArgumentException here.
                var listData = parameters[DataParam] as List<string>;

                if (listData != null)
                    ListData = new ObservableCollection<string>(listData);
                else
                {
                    var arrayData = parameters[DataParam] as string[];
                    if (arrayData != null)
                        ListData = new ObservableCollection<string>(arrayData);
                    else
                    {
                        throw new ArgumentException("Parameter 'Data' musi byt typu List<string> alebo string[]");
                    }
                }
            }

            if (parameters.ContainsKey(TitleParam))
            {
                // This is a direct cast, so a value that is not a string throws
                // InvalidCastException. The separator box shows only for a non-empty title.
                Title = (string) parameters[TitleParam];
                ShowSepareTopBox = (Title != null && Title != "");
            }
            


            // Size is applied only when both keys are present; if just one is given, both keep
            // their earlier values. Unboxing needs a boxed int exactly, so a long or double throws
            // InvalidCastException, and the same holds for Padding and RowHeight.
            if (parameters.ContainsKey(HeightParam) && parameters.ContainsKey(WidthParam))
            {
                Height = (int)parameters[HeightParam];
                Width = (int)parameters[WidthParam];
            }

            if (parameters.ContainsKey(PaddingParam))
            {
                Padding = (int)parameters[PaddingParam];
            }

            if (parameters.ContainsKey(RowHeightParam))
            {
                RowHeight = (int)parameters[RowHeightParam];
            }

            if (parameters.ContainsKey(ReturnValueParam))
            {
                // ToString accepts a value of any type, so a number key 5 becomes "5".
                _returnValueKey = parameters[ReturnValueParam].ToString();
            }


        }
    }
}
