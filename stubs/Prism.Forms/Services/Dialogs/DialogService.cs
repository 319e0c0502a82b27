// Stand-in for Prism.Forms' dialog service (Prism.Services.Dialogs): a registered view shown over the current page until its view model asks to close.
using System;
using System.Threading.Tasks;
using Prism.Common;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services.Dialogs.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Prism.Services.Dialogs
{
    public interface IDialogService
    {
        /// <summary>
        /// Shows the dialog registered under the name and completes with the parameters its view
        /// model closes it with.
        /// </summary>
        Task<IDialogResult> ShowDialogAsync(string name, IDialogParameters parameters = null);
    }

    public interface IDialogAware
    {
        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);

        event Action<IDialogParameters> RequestClose;
    }

    public interface IDialogResult
    {
        IDialogParameters Parameters { get; }
    }

    public interface IDialogParameters : IParameters
    {
    }

    public class DialogParameters : ParametersBase, IDialogParameters
    {
    }

    /// <summary>
    /// Shows a dialog as a PopupPage on the popup stack: the view centred over a dark mask
    /// that closes the dialog when tapped if DialogLayout.CloseOnBackgroundTapped is set.
    /// </summary>
    internal class DialogService : IDialogService
    {
        private readonly IContainerProvider _container;

        public DialogService(IContainerProvider container)
        {
            _container = container;
        }

        public async Task<IDialogResult> ShowDialogAsync(string name, IDialogParameters parameters = null)
        {
            var view = (View)ViewRegistry.CreateView(ViewRegistry.GetDialogType(name), _container);
            var mask = new BoxView { Color = Color.Black, Opacity = 0.5 };
            var background = new Grid { Children = { mask } };
            var popup = new PopupPage { Content = background };
            if (view.BindingContext == null)
                ViewModelLocator.Autowire(view, popup);
            var dialog = view.BindingContext as IDialogAware
                ?? throw new InvalidOperationException($"The view model of dialog '{name}' is not IDialogAware.");

            var result = new TaskCompletionSource<IDialogResult>();
            Action<IDialogParameters> close = null;
            close = async closeParameters =>
            {
                if (!dialog.CanCloseDialog())
                    return;

                dialog.RequestClose -= close;
                await PopupNavigation.Instance.RemovePageAsync(popup);
                dialog.OnDialogClosed();
                (dialog as IDestructible)?.Destroy();
                result.SetResult(new DialogResult(closeParameters ?? new DialogParameters()));
            };
            dialog.RequestClose += close;
            if (DialogLayout.GetCloseOnBackgroundTapped(view))
                mask.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => close(new DialogParameters())) });
            popup.SizeChanged += (sender, e) => DialogLayout.Apply(view, popup.Width, popup.Height);
            background.Children.Add(view);

            dialog.OnDialogOpened(parameters ?? new DialogParameters());
            await PopupNavigation.Instance.PushAsync(popup);
            return await result.Task;
        }

        private class DialogResult : IDialogResult
        {
            public DialogResult(IDialogParameters parameters)
            {
                Parameters = parameters;
            }

            public IDialogParameters Parameters { get; }
        }
    }
}
