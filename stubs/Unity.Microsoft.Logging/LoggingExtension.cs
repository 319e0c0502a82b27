// Stand-in for Unity.Microsoft.Logging's LoggingExtension: ILogger<T> (and so Lazy<ILogger<T>>) resolved from an ILoggerFactory.
using Microsoft.Extensions.Logging;
using Unity.Extension;

namespace Unity.Microsoft.Logging
{
    public class LoggingExtension : UnityContainerExtension
    {
        private readonly ILoggerFactory _loggerFactory;

        public LoggingExtension(ILoggerFactory loggerFactory)
        {
            _loggerFactory = loggerFactory;
        }

        protected override void Initialize()
        {
            Container.RegisterInstance(_loggerFactory);
            // Only ILogger<T> gets a mapping in this stub, unlike Unity.Microsoft.Logging, which
            // also resolves plain ILogger.
            Container.RegisterType(typeof(ILogger<>), typeof(Logger<>));
        }
    }
}
