// Stand-in for Prism.Unity.Forms' UnityContainerExtension: Prism's container abstraction over a Unity container.
using System;
using System.Linq;
using Prism.Ioc;
using Unity;
using Unity.Resolution;

namespace Prism.Unity
{
    public class UnityContainerExtension : IContainerExtension
    {
        private readonly IUnityContainer _container;

        public UnityContainerExtension()
            : this(new UnityContainer())
        {
        }

        public UnityContainerExtension(IUnityContainer container)
        {
            _container = container;
        }

        public object Resolve(Type type) => _container.Resolve(type);

        /// <summary>
        /// The given instances go to the constructor of the type itself, not to its dependencies.
        /// </summary>
        public object Resolve(Type type, params (Type Type, object Instance)[] parameters)
            => _container.Resolve(type, parameters.Select(p => (ResolverOverride)new DependencyOverride(p.Type, p.Instance).OnType(type)).ToArray());

        public IContainerRegistry Register(Type from, Type to)
        {
            _container.RegisterType(from, to);
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to)
        {
            _container.RegisterSingleton(from, to);
            return this;
        }

        public IContainerRegistry RegisterInstance(Type type, object instance)
        {
            _container.RegisterInstance(type, instance);
            return this;
        }
    }
}
