/*
 * Queries the central configuration service for installation data: one installation by operator
 * key, the public list of operators, and the service version. Each request runs inside
 * HttpClientCallerService so transport and server faults become app-specific exceptions, and each
 * result is mapped from the proxy's DTOs into app models.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Symenex.Services;
using MobilKredit.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MobilKredit.Services
{
    public class CentralConfigurationService
    {
        private readonly ICentralConfigService _installationProxy;
        private readonly HttpClientCallerService _httpClientCallerService;

        public CentralConfigurationService(ICentralConfigService installationProxy, HttpClientCallerService httpClientCallerService)
        {
            _installationProxy = installationProxy;
            _httpClientCallerService = httpClientCallerService;
        }

        public async Task<InstallationInfo> GetInstallationInfo(string operatorKey, CancellationToken token)
        {

            var config = await _httpClientCallerService.CallHttp(async () => await _installationProxy.GetInstallationInfo(operatorKey, token), nameof(GetInstallationInfo));

            // Fields pass straight through, including the trusted SSL certificate requirement and
            // the login help text for that installation.
            return new InstallationInfo(config.Key, config.Name, config.ServerUrl, config.SupportsOrdering, config.RequireTrustedSSLCert, config.HowToLoginInfo, config.Version);
        }

        public async Task<IEnumerable<Operator>> GetPublicInstallationInfos(CancellationToken token)
        {
            var operators = await _httpClientCallerService.CallHttp(async () => await _installationProxy.GetPublicInstallationInfos(token), nameof(GetPublicInstallationInfos));
            // Lazy projection keeping only the key and name of each public installation; the
            // mapping runs when the sequence is enumerated.
            return operators.Select(x => new Operator(x.Key, x.Name));
        }
        public async Task<ServiceInfoItem> GetServiceInfoAsync(CancellationToken token)
        {
            ServiceInfoItemDto serviceInfo = await _httpClientCallerService.CallHttp(async () => await _installationProxy.GetServiceInfo(token), nameof(GetServiceInfoAsync));
            return new ServiceInfoItem(serviceInfo.Version);
        }
    }
}
