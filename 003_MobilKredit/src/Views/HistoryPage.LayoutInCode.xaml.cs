/*
 * Builds the history page's layout in code: a user summary row, a date-range row, status controls
 * and a grouped, pull-to-refresh history list, stacked vertically. Every control is filled and
 * driven by bindings whose paths are resolved against the page's binding context at runtime. Most
 * paths are taken by nameof from HistoryPageViewModel members.
 */
using Xamarin.Forms;

using Prism.Behaviors;

using MobilKredit.ViewModels;

namespace MobilKredit.Views
{
	public partial class HistoryPage : Xamarin.Forms.ContentPage
	{
		private void InitializeComponentInCode()
		{
			var userNameLabel = new Label();
			// Dotted string paths walk nested properties at runtime, so a misspelled segment
			// leaves the label empty without a compile error.
			userNameLabel.SetBinding(Label.TextProperty, "GlobalInfo.User.Name");

			var creditBalanceLabel = new Label();
			creditBalanceLabel.SetBinding(Label.TextProperty, "GlobalInfo.User.CreditBalance");

			var currencyLabel = new Label();
			currencyLabel.SetBinding(Label.TextProperty, "GlobalInfo.SystemSettings.CurrencySymbol");

			var selectUserButton = new Button();
			selectUserButton.SetBinding(Button.CommandProperty, nameof(HistoryPageViewModel.SelectUserCommand));

			var userPanel = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Children = { userNameLabel, creditBalanceLabel, currencyLabel, selectUserButton }
			};
			// The whole user row fades together because its opacity comes from a single bound
			// value.
			userPanel.SetBinding(VisualElement.OpacityProperty, "SmsMessagesService.FadedOpacity");

			var dateMinPicker = new DatePicker();
			// TwoWay lets a date picked here flow back into DateMin.
			dateMinPicker.SetBinding(DatePicker.DateProperty, nameof(HistoryPageViewModel.DateMin), BindingMode.TwoWay);
			// Binding MaximumDate to DateMax keeps the range ordered: with DateMax on 10 March, no
			// start date after 10 March can be picked.
			dateMinPicker.SetBinding(DatePicker.MaximumDateProperty, nameof(HistoryPageViewModel.DateMax));
			// On DateSelected, the command receives the event's NewDate as its parameter rather
			// than the whole event args; this runs alongside the two-way date binding.
			var dateMinBehavior = new EventToCommandBehavior
			{
				EventName = nameof(DatePicker.DateSelected),
				EventArgsParameterPath = nameof(DateChangedEventArgs.NewDate)
			};
			dateMinBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(HistoryPageViewModel.SelectNewDateTimeMinCommand));
			dateMinPicker.Behaviors.Add(dateMinBehavior);

			var dateMaxPicker = new DatePicker();
			dateMaxPicker.SetBinding(DatePicker.DateProperty, nameof(HistoryPageViewModel.DateMax), BindingMode.TwoWay);
			// Mirrors the start picker, so the end date cannot be set before DateMin.
			dateMaxPicker.SetBinding(DatePicker.MinimumDateProperty, nameof(HistoryPageViewModel.DateMin));
			var dateMaxBehavior = new EventToCommandBehavior
			{
				EventName = nameof(DatePicker.DateSelected),
				EventArgsParameterPath = nameof(DateChangedEventArgs.NewDate)
			};
			dateMaxBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(HistoryPageViewModel.SelectNewDateTimeMaxCommand));
			dateMaxPicker.Behaviors.Add(dateMaxBehavior);

			var datePanel = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Children = { dateMinPicker, dateMaxPicker }
			};

			// With grouping enabled, each item of HistoryItems is treated as a group holding its
			// own rows.
			var historyList = new ListView
			{
				IsGroupingEnabled = true,
				IsPullToRefreshEnabled = true
			};
			// A pull gesture runs RefreshCommand, and the list shows its spinner while
			// IsRefreshing is true.
			historyList.SetBinding(ListView.IsRefreshingProperty, nameof(HistoryPageViewModel.IsRefreshing));
			historyList.SetBinding(ListView.RefreshCommandProperty, nameof(HistoryPageViewModel.RefreshCommand));
			historyList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, nameof(HistoryPageViewModel.HistoryItems));

			var busyIndicator = new ActivityIndicator();
			busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, nameof(HistoryPageViewModel.IsBusy));
			busyIndicator.SetBinding(VisualElement.IsVisibleProperty, nameof(HistoryPageViewModel.IsBusy));

			var loadingLabel = new Label();
			loadingLabel.SetBinding(Label.TextProperty, nameof(HistoryPageViewModel.LoadingText));
			loadingLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(HistoryPageViewModel.IsBusy));

			var informationLabel = new Label();
			informationLabel.SetBinding(Label.TextProperty, nameof(HistoryPageViewModel.InformationText));

			var retryButton = new Button();
			retryButton.SetBinding(VisualElement.IsVisibleProperty, nameof(HistoryPageViewModel.IsRetryButtonVisible));
			// Retry reuses the pull-to-refresh command, so both paths reload the same way.
			retryButton.SetBinding(Button.CommandProperty, nameof(HistoryPageViewModel.RefreshCommand));

			// The order of these children is the top-to-bottom order on screen.
			Content = new StackLayout
			{
				Children =
				{
					userPanel,
					datePanel,
					busyIndicator,
					loadingLabel,
					informationLabel,
					retryButton,
					historyList
				}
			};
		}
	}
}
