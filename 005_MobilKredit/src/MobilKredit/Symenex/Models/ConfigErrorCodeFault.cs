/*
 * Pairs a ConfigFaultErrorCode with a message, passing both unchanged to ErrorCodeFaultBase.
 */
namespace MobilKredit.Symenex.Models
{
    public class ConfigErrorCodeFault : ErrorCodeFaultBase<ConfigFaultErrorCode>
    {
        public ConfigErrorCodeFault(ConfigFaultErrorCode errorCode, string message) : base(errorCode, message)
        {
        }
    }
}
