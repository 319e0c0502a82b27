/*
 * Drives a tab where the user answers campaign questions and sends the answers. When the tab
 * becomes active, RefreshAsync runs under a one-slot semaphore. It clears the list and, through
 * the queued task executioner, reloads the account balance, refills Campaign via SetRating and
 * updates the unread SMS animation; when the tab is left, queued loading is terminated instead.
 * Tapping a question goes through SelectQuestion, which marks it, stores it in _oldSelected and
 * wires each answer to SelectStar or SelectCircle. Those handlers write the choice into
 * _oldSelected.SelectAnswer, which SendRating submits before clearing the selection and refreshing
 * again.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Symenex.Common.Utils;
using MobilKredit.Exceptions;
using MobilKredit.Models;
using MobilKredit.Services;
using Prism;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobilKredit.ViewModels
{
	public class RatingPageViewModel : ViewModelBase, IActiveAware
	{
		private SmsMessagesService _smsMessagesService;
		/// <summary>
		/// The currently marked question, shared by SelectQuestion, SelectStar, SelectCircle and
		/// SendRating; SetRating and a successful send reset it to null.
		/// </summary>
		private CampaignQuestionItem _oldSelected;
		private IGlobalInformation _globalInfo;
		private bool _isRefreshing = false;
		private ObservableCollection<CampaignQuestionItem> _campaign;
		private readonly OperatorService _operatorService;
		private readonly ViewModelTasksExecutioner _viewModelTasksExecutioner;
		private readonly IToastMessageService _toastMessageService;
		/// <summary>
		/// Lets one RefreshAsync run at a time: a second caller waits here until the first releases
		/// it, so two refreshes never clear and refill Campaign at once.
		/// </summary>
		private SemaphoreSlim _campaignLock = new SemaphoreSlim(1, 1);
		private bool _isActive;
		private bool _isRetryButtonVisible;
		private bool _isSendBusy;
		public event EventHandler IsActiveChanged;

		public RatingPageViewModel(
			IGlobalInformation globalInfo,
			INavigationService navigationService,
			OperatorService operatorService,
			IPageDialogService dialogService,
			SmsMessagesService smsMessagesService,
			ViewModelTasksExecutioner viewModelTasksExecutioner,
			IToastMessageService toastMessageService) : base(navigationService)
		{
			SmsMessagesService = smsMessagesService;
			_operatorService = operatorService;
			_viewModelTasksExecutioner = viewModelTasksExecutioner;
			_toastMessageService = toastMessageService;
			GlobalInfo = globalInfo;
			Campaign = new ObservableCollection<CampaignQuestionItem>();

			// Refresh, tap and send are disabled while IsBusy; ChangeCanExecuteCommands re-raises
			// their CanExecuteChanged so the view re-queries these predicates.
			RefreshCommand = new DelegateCommand(
				async () => await RefreshAsync(),
				() => !IsBusy);

			OpenSettingsCommand = new DelegateCommand(
				async () =>
				{
					await NavigationService.NavigateAsync("SettingPage");
				});

			ItemTappedCommand = new DelegateCommand<CampaignQuestionItem>(
				SelectQuestion,
				item => !IsBusy);

			SelectUserCommand = new DelegateCommand(
						async () =>
						{
							await NavigationService.NavigateAsync("UserInfoPage");
						});

			SendRatingCommand = new DelegateCommand(
				async () => await SendRating(dialogService),
				() => !IsBusy);

			// The view model listens to its own event, so each change of IsActive either refreshes
			// or terminates loading.
			IsActiveChanged += TabbedPage_IsActiveChanged;
		}

		public DelegateCommand RefreshCommand { get; }
		public DelegateCommand OpenSettingsCommand { get; }
		public DelegateCommand<CampaignQuestionItem> ItemTappedCommand { get; set; }
		public DelegateCommand SelectUserCommand { get; private set; }
		public DelegateCommand SendRatingCommand { get; private set; }

		public bool IsRefreshing
		{
			get => _isRefreshing;
			set => SetProperty(ref _isRefreshing, value);
		}

		public SmsMessagesService SmsMessagesService
		{
			get => _smsMessagesService;
			set => SetProperty(ref _smsMessagesService, value);
		}

		public IGlobalInformation GlobalInfo
		{
			get => _globalInfo;
			set => SetProperty(ref _globalInfo, value);
		}

		public ObservableCollection<CampaignQuestionItem> Campaign
		{
			get => _campaign;
			set => SetProperty(ref _campaign, value);
		}

		public bool IsActive
		{
			get => _isActive;
			// SetProperty calls RaiseIsActiveChanged only when the value really changes, so
			// setting the same IsActive twice does not reload twice.
			set => SetProperty(ref _isActive, value, RaiseIsActiveChanged);
		}

		public bool IsRetryButtonVisible
		{
			get => _isRetryButtonVisible;
			set => SetProperty(ref _isRetryButtonVisible, value);
		}

		public bool IsSendBusy
		{
			get => _isSendBusy;
			set => SetProperty(ref _isSendBusy, value);
		}

		protected virtual void RaiseIsActiveChanged()
		{
			IsActiveChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Nothing awaits this async void handler, so network errors are handled here by showing
		/// the message and the retry button.
		/// </summary>
		async void TabbedPage_IsActiveChanged(object sender, EventArgs e)
		{
			BeginUpdate();
			try
			{
				if (IsActive)
				{
					await RefreshAsync();
				}
				else
				{
					// stop unnecessary updating when this tab not active
					await _viewModelTasksExecutioner
						.ViewModelsCancellationTokensQueueService
						.TerminateOldLoading();
				}
			}
			catch (NetworkErrorException ex)
			{
				InformationText = ex.Message;
				IsRetryButtonVisible = true;
			}
			finally
			{
				EndUpdate();
			}
		}

		/// <summary>
		/// Tapping the question that is already selected does nothing. Otherwise the previous
		/// question is unmarked, then removed and reinserted at the same index so the collection
		/// raises change notifications and that row re-renders; the new question gets the same
		/// treatment after its answers are restyled.
		/// </summary>
		void SelectQuestion(CampaignQuestionItem question)
		{
			BeginUpdate();
			if (_oldSelected == null)
			{
				question.IsVisibleSelected = true;
			}
			else
			{
				if (_oldSelected == question)
				{
					EndUpdate();
					return;
				}

				_oldSelected.IsVisibleSelected = false;
				var index = Campaign.IndexOf(_oldSelected);
				Campaign.Remove(_oldSelected);
				Campaign.Insert(index, _oldSelected);
				question.IsVisibleSelected = true;
			}

			// For RenderAsRating, every answer below SelectAnswer is filled, so SelectAnswer 3
			// fills indexes 0–2. Otherwise only index SelectAnswer-1 is filled, so SelectAnswer 3
			// fills index 2 alone. SelectAnswer 0 leaves every answer outlined.
			var answers = question.Answers.ToArray();
			for (var i = 0; i < answers.Length; i++)
			{
				answers[i].SelectCommand = question.RenderAsRating
					? new DelegateCommand<object>(SelectStar)
					: new DelegateCommand<object>(SelectCircle);

				if (!question.RenderAsRating && i == question.SelectAnswer - 1)
				{
					// Android and the other platforms swap which font family draws filled and
					// outline icons; SelectCircle and SelectStar use the same pairing.
					answers[i].FontFamily = Device.RuntimePlatform == Device.Android
						? FontAwesomeIcons.FontFamilyRegular
						: FontAwesomeIcons.FontFamilySolid;
					answers[i].Icon = FontAwesomeIcons.Star;
				}
				else if (i < question.SelectAnswer && question.RenderAsRating)
				{
					answers[i].FontFamily = Device.RuntimePlatform == Device.Android
						? FontAwesomeIcons.FontFamilyRegular
						: FontAwesomeIcons.FontFamilySolid;
					answers[i].Icon = FontAwesomeIcons.Star;
				}
				else
				{
					answers[i].FontFamily = Device.RuntimePlatform == Device.Android
						? FontAwesomeIcons.FontFamilySolid
						: FontAwesomeIcons.FontFamilyRegular;
					answers[i].Icon = FontAwesomeIcons.StarOutline;
				}
			}

			question.Answers = answers;
			var insertIndex = Campaign.IndexOf(question);
			Campaign.Remove(question);
			Campaign.Insert(insertIndex, question);
			_oldSelected = question;
			EndUpdate();
		}

		/// <summary>
		/// Fills Campaign according to the server's CampaignMode. Only ShowAtStartup preselects the
		/// first question; Enabled leaves nothing selected.
		/// </summary>
		async Task SetRating(CancellationToken token)
		{
			BeginUpdate();
			try
			{
				// Clearing the selection before the list is replaced keeps SendRating from
				// submitting a question from the previous list.
				_oldSelected = null;
				switch (GlobalInfo.SystemSettings.CampaignMode)
				{
					case Ordering.Domain.Models.CampaignMode.Disabled:
						InformationText = Resources.MobilKredit.NoRating;
						break;
					case Ordering.Domain.Models.CampaignMode.Enabled:
						var data = await _operatorService.GetAllCampaignAsync(token);
						// A null or empty result leaves Campaign as ClearItems left it, which is
						// empty, so the check below shows NoRating.
						if (data == null || !data.Any())
						{
							break;
						}

						Campaign = new ObservableCollection<CampaignQuestionItem>(data);
						break;
					case Ordering.Domain.Models.CampaignMode.ShowAtStartup:
						var startupQuestions = await _operatorService.GetAllCampaignAsync(token);
						if (startupQuestions == null)
						{
							break;
						}

						Campaign = new ObservableCollection<CampaignQuestionItem>(startupQuestions);
						if (Campaign == null)
						{
							InformationText = Resources.MobilKredit.NoRating;
						}

						if (Campaign.Any())
						{
							SelectQuestion(Campaign[0]);
						}
						break;
				}

				// This runs for every mode: Disabled, null and empty results all end here with
				// NoRating and no retry button.
				if (Campaign == null || !Campaign.Any())
				{
					InformationText = Resources.MobilKredit.NoRating;
					IsRetryButtonVisible = false;
				}
			}
			catch (NetworkErrorException ex)
			{
				// Campaign is replaced with an empty list so the finally block still has a
				// collection to iterate, and the retry button is shown.
				Campaign = new ObservableCollection<CampaignQuestionItem>();
				InformationText = ex.Message;
				IsRetryButtonVisible = true;
			}
			finally
			{
				// order
				Campaign.ForEach(s => s.Answers = s.Answers.OrderBy(x => x.IdCampaignAnswerItem).ToArray());
				EndUpdate();
			}
		}

		protected override void DestroyInt()
		{
			base.DestroyInt();
			_viewModelTasksExecutioner.Dispose();
		}

		/// <summary>
		/// Re-raises CanExecuteChanged for the commands whose predicates read IsBusy, and for
		/// SelectUserCommand, so their enabled state follows busy changes.
		/// </summary>
		protected override void ChangeCanExecuteCommands()
		{
			base.ChangeCanExecuteCommands();
			SelectUserCommand.RaiseCanExecuteChanged();
			RefreshCommand.RaiseCanExecuteChanged();
			SendRatingCommand.RaiseCanExecuteChanged();
			ItemTappedCommand.RaiseCanExecuteChanged();
		}

		#region Commands

		/// <summary>
		/// Sends the answer for the selected question, then reloads so answered questions refresh.
		/// No selected question, or a SelectAnswer of 0, means nothing has been chosen yet.
		/// </summary>
		async Task SendRating(IPageDialogService dialogService)
		{
			// This check runs before BeginUpdate, so the alert path leaves the busy state
			// untouched.
			if (_oldSelected == null || _oldSelected.SelectAnswer == 0)
			{
				await dialogService.DisplayAlertAsync(
					Resources.MobilKredit.Error,
					Resources.MobilKredit.SetRating,
					Resources.MobilKredit.Cancel);
				return;
			}

			BeginUpdate();
			// IsSendBusy is tracked apart from the general busy state, and the finally block
			// clears it even when the send fails.
			IsSendBusy = true;
			try
			{
				// Submits the question id and the chosen answer through the queued executioner. On
				// a NetworkErrorException the thank-you dialog is skipped and _oldSelected is
				// kept, so the user can send again.
				await _viewModelTasksExecutioner
					.ExecuteTaskWithQueue<int, int, CampaignQuestionItem>(
						_oldSelected.IdCampaignQuestionItem,
						_oldSelected.SelectAnswer,
						_operatorService.SetAnswerAsync);
				await dialogService.DisplayAlertAsync(
					Resources.MobilKredit.RatingSent,
					Resources.MobilKredit.RatingThanks,
					Resources.MobilKredit.Cancel);
				_oldSelected.IsVisibleSelected = false;
				_oldSelected = null;
				// The refresh is started through the command and not awaited here; the semaphore
				// in RefreshAsync puts it in line with any other refresh.
				RefreshCommand.Execute();
			}
			catch (NetworkErrorException ex)
			{
				_toastMessageService.LongAlert(ex.Message);
			}
			finally
			{
				IsSendBusy = false;
				EndUpdate();
			}
		}

		#endregion

		/// <summary>
		/// Clears the list before loading, so stale questions disappear while the queued task runs.
		/// The three loads run in order inside one queued task and use the token the executioner
		/// passes in.
		/// </summary>
		private async Task RefreshAsync()
		{
			BeginUpdate();
			IsRefreshing = true;
			await _campaignLock.WaitAsync();
			try
			{
				ClearItems();
				await _viewModelTasksExecutioner.ExecuteTaskWithQueue(async token =>
				{
					await _operatorService.ReloadAccountBalance(token);
					await SetRating(token);
					await SmsMessagesService.IsUnreadSmsMessagesAnimation(token);
				});
			}
			catch (NetworkErrorException ex)
			{
				InformationText = ex.Message;
				IsRetryButtonVisible = true;
			}
			finally
			{
				_campaignLock.Release();
				IsRefreshing = false;
			}
			// EndUpdate runs only after the finally block has released the lock and reset
			// IsRefreshing.
			EndUpdate();
		}

		/// <summary>
		/// An existing collection is cleared in place and a property-changed notification is raised
		/// for Campaign as well, so bindings to the property itself also update.
		/// </summary>
		void ClearItems()
		{
			if (Campaign == null)
			{
				Campaign = new ObservableCollection<CampaignQuestionItem>();
			}
			else
			{
				Campaign.Clear();
				RaisePropertyChanged(nameof(Campaign));
			}
		}

		/// <summary>
		/// Single-choice style: all answers are reset to outline, only the tapped one is filled,
		/// and its IdCampaignAnswerItem becomes the question's SelectAnswer.
		/// </summary>
		void SelectCircle(object answer)
		{
			BeginUpdate();
			var tappedAnswer = (CampaignAnswerItem)answer;

			// clear select 
			_oldSelected.Answers.ForEach(x =>
			{
				x.FontFamily = Device.RuntimePlatform == Device.Android
					? FontAwesomeIcons.FontFamilySolid
					: FontAwesomeIcons.FontFamilyRegular;
				x.Icon = FontAwesomeIcons.StarOutline;
			});

			// select command
			tappedAnswer.FontFamily = (Device.RuntimePlatform == Device.Android
				? FontAwesomeIcons.FontFamilyRegular
				: FontAwesomeIcons.FontFamilySolid);
			tappedAnswer.Icon = FontAwesomeIcons.Star;
			_oldSelected.SelectAnswer = tappedAnswer.IdCampaignAnswerItem;
			EndUpdate();
		}

		/// <summary>
		/// Rating style: all answers are reset, then the first IdCampaignAnswerItem answers are
		/// filled, so tapping the answer with id 4 fills indexes 0–3 and stores 4. The answer ids
		/// must run from 1 in list order for these indexes to line up, and SetRating sorts answers
		/// by id to keep that order.
		/// </summary>
		private void SelectStar(object answer)
		{
			BeginUpdate();
			var tappedAnswer = (CampaignAnswerItem)answer;
			if (_oldSelected == null)
			{
				return;
			}

			// clear select 
			_oldSelected.Answers.ForEach(x =>
			{
				x.FontFamily = Device.RuntimePlatform == Device.Android
					? FontAwesomeIcons.FontFamilySolid
					: FontAwesomeIcons.FontFamilyRegular;
				x.Icon = FontAwesomeIcons.StarOutline;
			});
			for (var i = 0; i < tappedAnswer.IdCampaignAnswerItem; i++)
			{
				_oldSelected.Answers[i].Icon = FontAwesomeIcons.Star;
				_oldSelected.Answers[i].FontFamily = (Device.RuntimePlatform == Device.Android
					? FontAwesomeIcons.FontFamilyRegular
					: FontAwesomeIcons.FontFamilySolid);
			}

			// select command
			_oldSelected.SelectAnswer = tappedAnswer.IdCampaignAnswerItem;
			EndUpdate();
		}
	}
}
