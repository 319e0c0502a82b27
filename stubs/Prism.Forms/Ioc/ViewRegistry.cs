// Stand-in for Prism's registries of navigation pages, dialogs and their view models.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Prism.Ioc
{
    /// <summary>
    /// Names of pages and dialogs, and the view model of each view.
    /// </summary>
    internal static class ViewRegistry
    {
        public static readonly Dictionary<string, Type> Pages = new Dictionary<string, Type>();
        public static readonly Dictionary<string, Type> Dialogs = new Dictionary<string, Type>();
        public static readonly Dictionary<Type, Type> ViewModels = new Dictionary<Type, Type>();

        public static Type GetPageType(string name)
            => Pages.TryGetValue(name, out Type type) ? type : throw new KeyNotFoundException($"No page is registered for navigation as '{name}'.");

        public static Type GetDialogType(string name)
            => Dialogs.TryGetValue(name, out Type type) ? type : throw new KeyNotFoundException($"No dialog is registered as '{name}'.");

        /// <summary>
        /// The registered name of the page type, else its type name.
        /// </summary>
        public static string GetPageName(Type type)
            => Pages.FirstOrDefault(p => p.Value == type).Key ?? type.Name;

        /// <summary>
        /// Creates a view through its parameterless constructor when it has one (the container
        /// would take the longest, such as NavigationPage(Page root)), else through the container.
        /// </summary>
        public static object CreateView(Type type, IContainerProvider container)
        {
            if (type.GetConstructor(Type.EmptyTypes) == null)
                return container.Resolve(type);

            try
            {
                return Activator.CreateInstance(type);
            }
            catch (TargetInvocationException ex)
            {
                // The constructor's own exception, not the reflection wrapper, is what failed.
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// The registered view model, else by convention: X.Views.NamePage has
        /// X.ViewModels.NamePageViewModel (a NameView has NameViewModel) in the view's assembly.
        /// </summary>
        public static Type GetViewModelType(Type viewType)
        {
            if (ViewModels.TryGetValue(viewType, out Type type))
                return type;

            string name = viewType.FullName.Replace(".Views.", ".ViewModels.");
            return viewType.Assembly.GetType(name + (name.EndsWith("View") ? "Model" : "ViewModel"));
        }
    }
}
