using Symenex.Common.Services;
using MobilKredit.Models;
using MobilKredit.ViewModels;
using Prism;
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace MobilKredit.Views
{
    [DesignTimeVisible(false)]
    public partial class ReceiptsPage
    {
        public ReceiptsPage()
        {
#if DEBUG
            try
            {
#endif
            InitializeComponent();
            double FontResource(string key)
            {
                if (Resources != null && Resources.TryGetValue(key, out object value))
                    return (double)value;
                return (double)Application.Current.Resources[key];
            }
            DataTemplate LoadDataTemplate()
            {
                return new DataTemplate(() =>
                {
                    Grid grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.Center,
                        Padding = new Thickness(0, 10, 0, 10),
                        ColumnDefinitions =
                        {
                            new ColumnDefinition { Width = new GridLength(5, GridUnitType.Absolute) },
                            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                            new ColumnDefinition { Width = new GridLength(5, GridUnitType.Absolute) },
                            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                            new ColumnDefinition { Width = new GridLength(5, GridUnitType.Absolute) },
                        },
                        RowDefinitions =
                        {
                            new RowDefinition {Height=GridLength.Auto},
                            new RowDefinition{Height=GridLength.Auto },
                            new RowDefinition { Height = GridLength.Auto },
                        }
                    };
                    TapGestureRecognizer tapGesture = new TapGestureRecognizer();
                    tapGesture.SetBinding(TapGestureRecognizer.CommandProperty,
                        new Binding(nameof(ReceiptsPageViewModel.ItemTappedCommand),
                            source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(ReceiptsPageViewModel))));
                    tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                    grid.GestureRecognizers.Add(tapGesture);

                    Label nameLabel = new Label
                    {
                        FontSize = FontResource("MediumFont"),
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Start,
                    };
                    nameLabel.SetBinding(Label.TextProperty, nameof(SalesSlipItem.AppInstallatioName));
                    Grid.SetRow(nameLabel, 0);
                    Grid.SetColumn(nameLabel, 1);
                    grid.Children.Add(nameLabel);

                    Label timeLabel = new Label
                    {
                        FontSize = FontResource("SmallFont"),
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.Start,
                        Margin = new Thickness(5, 0, 0, 0),
                    };
                    timeLabel.SetBinding(Label.TextProperty, nameof(SalesSlipItem.SaleTime));
                    Grid.SetRow(timeLabel, 1);
                    Grid.SetColumn(timeLabel, 1);
                    grid.Children.Add(timeLabel);

                    Label numberLabel = new Label
                    {
                        FontSize = FontResource("MediumFont"),
                        VerticalOptions = LayoutOptions.Start,
                    };
                    Grid.SetRow(numberLabel, 0);
                    Grid.SetRowSpan(numberLabel, 2);
                    Grid.SetColumn(numberLabel, 3);
                    numberLabel.SetBinding(Label.TextProperty, nameof(SalesSlipItem.SalesSlipNumber));
                    grid.Children.Add(numberLabel);

                    BoxView separator = new BoxView
                    {
                        HeightRequest = 1,
                        Margin = new Thickness(0),
                        Background = new SolidColorBrush(Color.Black),
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    };
                    Grid.SetRow(separator, 2);
                    Grid.SetColumn(separator, 0);
                    Grid.SetColumnSpan(separator, 5);
                    grid.Children.Add(separator);
                    return grid;
                });
            }

            listView.ItemTemplate = LoadDataTemplate();
#if DEBUG
        }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                throw;
            }
#endif
        }
    }
}
