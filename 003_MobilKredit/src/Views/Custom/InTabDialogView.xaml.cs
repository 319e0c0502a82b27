/*
 * Reusable content view whose text, command and retry-button visibility are bindable properties,
 * so a hosting page can set or bind them from XAML or code. Each CLR property only forwards to
 * GetValue and SetValue on its static BindableProperty, which keeps bindings, styles and the
 * property store in step.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;

using Symenex.Common.Utils;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobilKredit.Views.Custom {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InTabDialogView : ContentView {
		public string Text {
			set { SetValue(TextProperty, value); }
			get { return (string)GetValue(TextProperty); }
		}

		public ICommand Command {
			set { SetValue(CommandProperty, value); }
			get { return (ICommand)GetValue(CommandProperty); }
		}

		public bool IsRetryButtonVisible {
			set { SetValue(IsRetryButtonVisibleProperty, value); }
			get { return (bool)GetValue(IsRetryButtonVisibleProperty); }
		}

		public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(InTabDialogView), string.Empty, BindingMode.OneWay, null);
		/// <summary>
		/// Command and the retry flag default to two-way binding, unlike Text, which is one-way;
		/// their default values are null and false.
		/// </summary>
		public static readonly BindableProperty CommandProperty = BindableProperty.Create("Command", typeof(ICommand), typeof(InTabDialogView), null, BindingMode.TwoWay, null);
		public static readonly BindableProperty IsRetryButtonVisibleProperty = BindableProperty.Create("IsRetryButtonVisible", typeof(bool), typeof(InTabDialogView), false, BindingMode.TwoWay, null);

		public InTabDialogView() {
			InitializeComponent();
		}
	}
}
