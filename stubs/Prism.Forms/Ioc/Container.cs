// Stand-in for Prism's container abstraction (Prism.Ioc): registration, resolution and the navigation and dialog registrations.
using System;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        object Resolve(Type type);

        /// <summary>
        /// Resolves the type, giving its constructor the instances passed for the listed types.
        /// </summary>
        object Resolve(Type type, params (Type Type, object Instance)[] parameters);
    }

    public interface IContainerRegistry
    {
        IContainerRegistry Register(Type from, Type to);

        IContainerRegistry RegisterSingleton(Type from, Type to);

        IContainerRegistry RegisterInstance(Type type, object instance);
    }

    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
    }

    public static class ContainerExtensions
    {
        public static T Resolve<T>(this IContainerProvider container) => (T)container.Resolve(typeof(T));

        public static IContainerRegistry Register<T>(this IContainerRegistry registry) => registry.Register(typeof(T), typeof(T));

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom
            => registry.Register(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry) => registry.RegisterSingleton(typeof(T), typeof(T));

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom
            => registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance) => registry.RegisterInstance(typeof(T), instance);

        /// <summary>
        /// Makes the page reachable by name (its type name unless given) in navigation URIs.
        /// </summary>
        public static IContainerRegistry RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) where TView : Page
        {
            ViewRegistry.Pages[name ?? typeof(TView).Name] = typeof(TView);
            return registry;
        }

        /// <summary>
        /// Also names the view model that ViewModelLocator creates for the page.
        /// </summary>
        public static IContainerRegistry RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null) where TView : Page
        {
            ViewRegistry.ViewModels[typeof(TView)] = typeof(TViewModel);
            return registry.RegisterForNavigation<TView>(name);
        }

        /// <summary>
        /// Makes the view reachable by name (its type name unless given) in IDialogService.
        /// </summary>
        public static IContainerRegistry RegisterDialog<TView, TViewModel>(this IContainerRegistry registry, string name = null) where TView : View
        {
            ViewRegistry.Dialogs[name ?? typeof(TView).Name] = typeof(TView);
            ViewRegistry.ViewModels[typeof(TView)] = typeof(TViewModel);
            return registry;
        }
    }

    /// <summary>
    /// A XAML resource that stands for an instance of T resolved from the application's container
    /// where it is used.
    /// </summary>
    public class ContainerProvider<T>
    {
        public static implicit operator T(ContainerProvider<T> provider) => ((PrismApplicationBase)Application.Current).Container.Resolve<T>();
    }
}
