// Stand-in for Prism.Unity.Forms' PrismApplication: the Prism application on a Unity container.
using Prism.Ioc;

namespace Prism.Unity
{
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected override IContainerExtension CreateContainerExtension() => new UnityContainerExtension();
    }
}
