// Stand-in for Prism.Forms' ViewModelLocator: AutowireViewModel creates a view's view model from the container.
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool), typeof(ViewModelLocator), false, propertyChanged: OnAutowireViewModelChanged);

        public static bool GetAutowireViewModel(BindableObject bindable) => (bool)bindable.GetValue(AutowireViewModelProperty);

        public static void SetAutowireViewModel(BindableObject bindable, bool value) => bindable.SetValue(AutowireViewModelProperty, value);

        private static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool)newValue)
                Autowire(bindable, bindable as Page);
        }

        /// <summary>
        /// Sets the view's BindingContext to its view model (see ViewRegistry.GetViewModelType),
        /// resolved with a navigation service and a page dialog service of the given page.
        /// </summary>
        internal static void Autowire(BindableObject view, Page page)
        {
            System.Type viewModelType = ViewRegistry.GetViewModelType(view.GetType());
            if (viewModelType == null)
                return;

            IContainerProvider container = ((PrismApplicationBase)Application.Current).Container;
            view.BindingContext = container.Resolve(viewModelType,
                (typeof(INavigationService), new PageNavigationService(container, page)),
                (typeof(IPageDialogService), new PageDialogService(page)));
        }
    }
}
