// Stand-in for Prism.Forms' PrismApplicationBase: the application that builds the container and the navigation service.
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Forms;

namespace Prism
{
    /// <summary>
    /// Builds the container, registers Prism's own services and the application's types, then
    /// calls OnInitialized; all of it before the derived application's constructor body runs.
    /// </summary>
    public abstract class PrismApplicationBase : Application
    {
        protected PrismApplicationBase()
        {
            IContainerExtension container = CreateContainerExtension();
            Container = container;
            container.RegisterInstance<IContainerProvider>(container);
            container.RegisterInstance<IContainerExtension>(container);
            // Without a page of their own these act on the page shown on top; view models get
            // services bound to their own page from ViewModelLocator.
            container.RegisterInstance<INavigationService>(new PageNavigationService(container, null));
            container.RegisterInstance<IPageDialogService>(new PageDialogService(null));
            container.RegisterInstance<IDialogService>(new DialogService(container));
            RegisterTypes(container);
            NavigationService = container.Resolve<INavigationService>();
            OnInitialized();
        }

        public IContainerProvider Container { get; }

        protected INavigationService NavigationService { get; }

        protected abstract IContainerExtension CreateContainerExtension();

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}
