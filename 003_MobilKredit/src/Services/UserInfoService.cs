/*
 * Builds the UserInfo model from the server's user info, fetched through HttpClientCallerService,
 * plus three display flags read from the local SecureStorage.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Symenex.Services;
using MobilKredit.Models;
using System.Threading;
using System.Threading.Tasks;

namespace MobilKredit.Services
{
    public class UserInfoService
    {
        private readonly IOrderingProxy _orderingProxy;
        private readonly SecureStorage _secureStorage;
        private readonly HttpClientCallerService _httpClientCallerService;

        public UserInfoService(
            IOrderingProxy orderingProxy,
            SecureStorage secureStorage, 
            HttpClientCallerService httpClientCallerService)
        {
            _orderingProxy = orderingProxy;
            _secureStorage = secureStorage;
            _httpClientCallerService = httpClientCallerService;
            UserInfo = new UserInfoDto();
        }



        /// <summary>
        /// Holds the latest DTO; it starts as an empty UserInfoDto and is replaced on each
        /// GetUserInfoAsync call.
        /// </summary>
        private UserInfoDto UserInfo { get; set; }


        public async Task<UserInfo> GetUserInfoAsync(CancellationToken token)
        {
            UserInfo = await _httpClientCallerService.CallHttp<UserInfoDto>(async () => await _orderingProxy.GetUserInfoAsync(token), nameof(GetUserInfoAsync));

            // The three stored flags are read one after another, after the network call.
            // ShowOrdered defaults to true and the other two to false when they were never set.
            return new UserInfo(
                   UserInfo.Name,
                   UserInfo.CreditBalance,
                   UserInfo.DisponsibleCreditBalance,
                   UserInfo.DefaultIdCanteen,
                   UserInfo.VoucherCurrentMonthCount,
                   UserInfo.VoucherNextMonthCount,
                   await _secureStorage.GetShowImage(),
                   await _secureStorage.GetShowOrdered(),
                   await _secureStorage.GetShowMessagesAfterStartup()
            );
        }
    }
}
