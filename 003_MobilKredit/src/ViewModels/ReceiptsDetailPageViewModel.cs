/*
 * Shows one sales slip as an HTML preview. OnNavigatedTo takes the SalesSlipItem passed under the
 * Receipt key and calls RefreshAsync, and RefreshCommand runs the same method again. RefreshAsync
 * fetches the preview text by slip number through the queued executioner. It then places that text
 * in a centered pre element coloured from the current theme.
 */
using System.Threading.Tasks;
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Services;
using MobilKredit.Theme;
using Prism.Commands;
using Prism.Common;
using Prism.Navigation;
using Xamarin.Forms;

namespace MobilKredit.ViewModels
{
	public class ReceiptsDetailPageViewModel : ViewModelBase, INavigatedAware
	{
		public const string ReceiptParam = "Receipt";

		private readonly OperatorService _operatorService;
		private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
		private SalesSlipItem _receipt;
		private bool _isRetryButtonVisible;
		private HtmlWebViewSource _receiptPreview;

		public ReceiptsDetailPageViewModel(
			OperatorService operatorService,
			INavigationService navigationService,
			ViewModelTasksExecutioner viewModelTasksExecutioner) : base(navigationService)
		{
			_operatorService = operatorService;
			_viewModelTasksExecutioner = viewModelTasksExecutioner;

			RefreshCommand = new DelegateCommand(async () => await RefreshAsync());
		}

		public DelegateCommand RefreshCommand { get; }

		public SalesSlipItem Receipt
		{
			get => _receipt;
			// The third argument is the property name used for the change notification, and
			// ReceiptParam holds the string Receipt.
			set => SetProperty(ref _receipt, value, ReceiptParam);
		}

		public bool IsRetryButtonVisible
		{
			get => _isRetryButtonVisible;
			set => SetProperty(ref _isRetryButtonVisible, value);
		}

		public HtmlWebViewSource ReceiptPreview
		{
			get => _receiptPreview;
			set => SetProperty(ref _receiptPreview, value);
		}

		public void OnNavigatedFrom(INavigationParameters parameters)
		{ }

		public async void OnNavigatedTo(INavigationParameters parameters)
		{
			// When the key is missing, Receipt keeps its current value, and RefreshAsync shows
			// NoItems if that value is null.
			if (parameters.ContainsKey(ReceiptParam))
			{
				Receipt = (SalesSlipItem)parameters[ReceiptParam];
			}

			await RefreshAsync();
		}

		protected override void DestroyInt()
		{
			base.DestroyInt();
			_viewModelTasksExecutioner.Dispose();
		}

		private async Task RefreshAsync()
		{
			BeginUpdate();
			try
			{
				if (Receipt != null)
				{
					// Clearing the preview first removes the old one while loading and leaves it
					// empty if the fetch throws.
					ReceiptPreview = null;
					var data = await _viewModelTasksExecutioner
						.ExecuteTaskWithQueue<long, string>(
							Receipt.SalesSlipNumber,
							_operatorService.GetReceiptsPreview);

					// The colours are read at each refresh, so a theme change shows up on the next
					// load.
					string background = ThemeManager.GetColorHex("PageBackgroundColor");
					string textColor = ThemeManager.GetColorHex("PrimaryTextColor1");

					// The viewport meta fixes the scale at 1 so the slip text is shown without
					// zoom.
					string front = $@"<html><head>
									<meta name='viewport' content='width=device-width,initial-scale=1,maximum-scale=1'></head><body><form>";

					ReceiptPreview = new HtmlWebViewSource
					{
						Html = $@"{front}<pre style=""text-align:center;margin-top:20px;background-color:{background};color:{textColor};"">{data}</pre>"
					};
				}
				else
				{
					InformationText = Resources.MobilKredit.NoItems;
					IsRetryButtonVisible = false;
				}
			}
			catch (NetworkErrorException ex)
			{
				// A network failure shows its message and makes the retry button visible.
				InformationText = ex.Message;
				IsRetryButtonVisible = true;
			}
			finally
			{
				EndUpdate();
			}
		}
	}
}
