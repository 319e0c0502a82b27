using MobilKredit.Symenex.Models;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace MobilKredit.Symenex.Services
{
    /// <summary>
    /// Lookups made before login, used to find the operator installation to connect to.
    /// </summary>
    public interface ICentralConfigService
    {
        /// <summary>
        /// Retrieve installation infos of MIS installed on the current host.
        /// </summary>
        /// <returns>Installation infos.</returns>
        Task<Collection<OperatorDto>> GetPublicInstallationInfos(CancellationToken token);
        /// <summary>
        /// operatorKey takes the Key of an OperatorDto returned by GetPublicInstallationInfos.
        /// </summary>
        Task<InstallationInfoDto> GetInstallationInfo(string operatorKey, CancellationToken token);
        Task<ServiceInfoItemDto> GetServiceInfo(CancellationToken token);
    }
}
