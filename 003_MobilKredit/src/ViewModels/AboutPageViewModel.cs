/*
 * Backs an about screen: it holds the injected global information object and exposes two commands.
 * The constructor assigns that object through the property setter, which raises a change
 * notification, and then builds the commands. One command opens a fixed web page in the platform
 * launcher; the other resolves a platform service at run time and hands it three localized
 * strings.
 */
using MobilKredit.Models;
using Prism.Commands;
using Prism.Navigation;
using System;
using Xamarin.Essentials;
using Symenex.Common.Services;
using MobilKredit.Resources;
using Xamarin.Forms;

namespace MobilKredit.ViewModels {
	public class AboutPageViewModel : ViewModelBase {
		#region priv
		IGlobalInformation _globalInfo;
		#endregion priv

		public AboutPageViewModel(INavigationService navigationService, IGlobalInformation globalInfo) : base(navigationService) {
			GlobalInfo = globalInfo;

			OpenSymenexWebCommand = new DelegateCommand(async () => {
				await Launcher.TryOpenAsync(new Uri("http://www.symenex.example"));
			});

			SendMailCommand = new DelegateCommand(() => {
				ISpecApplication application = DependencyService.Get<ISpecApplication>();
				application.SendEmail(Resources.MobilKredit.Information, Resources.MobilKredit.NoEmailAccount, new string[] { Resources.MobilKredit.Ok });
			});
		}

		public DelegateCommand OpenSymenexWebCommand { get; }
		public DelegateCommand SendMailCommand { get; }

		public IGlobalInformation GlobalInfo {
			get { return _globalInfo; }
			private set {
				// This is a reference comparison, so assigning the same object again returns early
				// and skips the change notification.
				if (_globalInfo == value) {
					return;
				}

				_globalInfo = value;
				RaisePropertyChanged("GlobalInfo");
			}
		}
	}
}
