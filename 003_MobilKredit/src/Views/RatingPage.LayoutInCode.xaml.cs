/*
 * Builds the rating page's layout in code, and every binding resolves against the page's
 * BindingContext. A two-row grid puts a tappable user header above one shared cell. That cell
 * stacks the refreshable list, a busy overlay and a retry overlay, and view-model flags switch the
 * overlays on and off.
 */
#pragma warning disable
namespace MobilKredit.Views {
	using Prism.Commands;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	public partial class RatingPage : global::Xamarin.Forms.ContentPage {
		private global::Xamarin.Forms.ContentPage ratingPage;
		private global::Xamarin.Forms.CollectionView listView;
		
		private void __InitComponentRuntime() {
			ratingPage = this;

			var refreshView = new RefreshView();
			// OneWay means the view model alone decides when the spinner stops; a pull gesture
			// does not write IsRefreshing back.
			refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing", BindingMode.OneWay);
			refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");

			listView = new CollectionView();
			listView.SetBinding(ItemsView.ItemsSourceProperty, "Campaign");
			refreshView.Content = listView;

			var activityIndicator = new ActivityIndicator();
			activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
			var loadingLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
			loadingLabel.SetBinding(Label.TextProperty, "LoadingText");
			var busyLayout = new StackLayout {
				VerticalOptions = LayoutOptions.Center,
				Children = { activityIndicator, loadingLabel }
			};
			busyLayout.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
			// The indicator and its container both follow IsBusy, so the spinner runs only while
			// the busy text is shown.
			activityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

			var informationLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
			informationLabel.SetBinding(Label.TextProperty, "InformationText");
			var retryButton = new Button();
			// Retry reuses RefreshCommand, so the button and pull-to-refresh trigger the same
			// reload.
			retryButton.SetBinding(Button.CommandProperty, "RefreshCommand");
			var retryLayout = new StackLayout {
				VerticalOptions = LayoutOptions.Center,
				Children = { informationLabel, retryButton }
			};
			retryLayout.SetBinding(VisualElement.IsVisibleProperty, "IsRetryButtonVisible");

			var userNameLabel = new Label();
			// These dotted paths walk GlobalInfo at bind time; a null step leaves the label at its
			// default text.
			userNameLabel.SetBinding(Label.TextProperty, "GlobalInfo.User.Name");
			var creditBalanceLabel = new Label();
			creditBalanceLabel.SetBinding(Label.TextProperty, "GlobalInfo.User.CreditBalance");
			var currencySymbolLabel = new Label();
			currencySymbolLabel.SetBinding(Label.TextProperty, "GlobalInfo.SystemSettings.CurrencySymbol");
			var header = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Children = { userNameLabel, creditBalanceLabel, currencySymbolLabel }
			};
			// Tapping anywhere in the header row runs SelectUserCommand.
			var selectUserTap = new TapGestureRecognizer();
			selectUserTap.SetBinding(TapGestureRecognizer.CommandProperty, "SelectUserCommand");
			header.GestureRecognizers.Add(selectUserTap);
			header.SetBinding(VisualElement.OpacityProperty, "SmsMessagesService.FadedOpacity");

			var grid = new Grid {
				RowDefinitions = {
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Star }
				}
			};
			grid.Children.Add(header, 0, 0);
			// All three views occupy row 1, and later children draw above earlier ones, so the
			// overlays cover the list when visible.
			grid.Children.Add(refreshView, 0, 1);
			grid.Children.Add(busyLayout, 0, 1);
			grid.Children.Add(retryLayout, 0, 1);

			Content = grid;
		}
	}
}
#pragma warning restore
