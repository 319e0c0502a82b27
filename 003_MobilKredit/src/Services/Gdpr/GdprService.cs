/*
 * Wraps the ordering proxy's GDPR calls, passing each one to HttpClientCallerService.CallHttp with
 * the method's name as a label. Adding and cancelling a permission return the proxy's bool as is.
 * The two read methods turn DTOs into GdprModel and GdprPermissionModel, and the mapping runs
 * inside the delegate, so it is part of the wrapped call.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MobilKredit.Symenex.Models;
using MobilKredit.Symenex.Services;
using MobilKredit.Models;

namespace MobilKredit.Services.Gdpr
{
    /// <summary>
    /// Call gdpr functions according to HttpClientCallerService, another solution, how to call the methods is to extend HttpClient and set method CallingType for httpRequestMessage.Properties.Add("MethodCallingType", "AddPermissionAsync"); 
    /// </summary>
    public class GdprService
    {
        private readonly IOrderingProxy _orderingProxy;
        private readonly HttpClientCallerService _httpClientCallerService;

        public GdprService(IOrderingProxy orderingProxy, HttpClientCallerService httpClientCallerService)
        {
            _orderingProxy = orderingProxy;
            _httpClientCallerService = httpClientCallerService;
        }

        public async Task<bool> AddPermissionAsync(CancellationToken token)
        {
            return await _httpClientCallerService.CallHttp(async () =>
                await _orderingProxy.AddGdprPermissionAsync(token), "AddPermissionAsync");
        }

        /// <summary>
        /// endNutrition is forwarded unchanged to CancelGdprPermissionAsync, and the bool result is
        /// the proxy's own.
        /// </summary>
        public async Task<bool> CancelPermissionAsync(bool endNutrition, CancellationToken token)
        {
            return await _httpClientCallerService.CallHttp(async () =>
                await _orderingProxy.CancelGdprPermissionAsync(endNutrition, token), "CancelPermissionAsync");
        }

        public async Task<GdprModel> GetGdprModelAsync(CancellationToken token)
        {
            return await _httpClientCallerService.CallHttp(async () =>
            {
                // Cards, Email and Phone must be non-null, because Any() is called on each while
                // the model is built.
                var modelDto = await _orderingProxy.GetGdprModelAsync(token);
                // The Any() checks are needed because Aggregate without a seed throws on an empty
                // sequence. With Cards ["A", "B", "C"], CardsPrint becomes "A,B,C", and a single
                // card is kept alone. FirstLastName joins the names with a space, with a null name
                // counting as empty. BankAccount starts empty so the steps below can append to it.
                var data = new GdprModel
                {
                    AccountNumber = modelDto.AccountNumber,
                    AccountNumberBankCode = modelDto.AccountNumberBankCode,
                    AccountNumberPrefix = modelDto.AccountNumberPrefix,
                    AdditionalInfo = modelDto.AdditionalInfo,
                    BirthId = modelDto.BirthId,
                    Cards = modelDto.Cards,
                    CardsPrint = !modelDto.Cards.Any() ? "" : modelDto.Cards.Aggregate((i, j) => i + "," + j),
                    Degree = modelDto.Degree,
                    DegreeAfterName = modelDto.DegreeAfterName,
                    Email =modelDto.Email,
                    EmailPrint = !modelDto.Email.Any() ? "" : modelDto.Email.Aggregate((i, j) => i + "," + j),
                    ExpirationMonths = modelDto.ExpirationMonths,
                    FirstName = modelDto.FirstName,
                    HasPermission = modelDto.HasPermission,
                    LastName = modelDto.LastName,
                    LoginName = modelDto.LoginName,
                    PersonalId = modelDto.PersonalId,
                    Phone = modelDto.Phone,
                    PhonePrint = !modelDto.Phone.Any() ? "" : modelDto.Phone.Aggregate((i, j) => i + "," + j),
                    ShowDetail = modelDto.ShowDetail,
                    VariableSymbol = modelDto.VariableSymbol,
                    FirstLastName = modelDto.FirstName + " " +modelDto.LastName,
                    BankAccount = ""
                };

                // BankAccount is built from whichever parts are non-empty. Prefix "19", number
                // "123456" and code "0800" give "19-123456/0800". Only the number gives "123456",
                // and only the prefix and code give "19-/0800".
                if (!string.IsNullOrEmpty(data.AccountNumberPrefix))
                    data.BankAccount += data.AccountNumberPrefix + "-";

                if (!string.IsNullOrEmpty(data.AccountNumber))
                    data.BankAccount += data.AccountNumber;

                if (!string.IsNullOrEmpty(data.AccountNumberBankCode))
                    data.BankAccount += "/" + data.AccountNumberBankCode;

                return data;
            }, "GetGdprModelAsync");
        }

        /// <summary>
        /// Unlike GetGdprModelAsync, AdditionalInfo is rebuilt as new GdprAdditionalInfo objects,
        /// copying Id and Value, rather than passed through.
        /// </summary>
        public async Task<GdprPermissionModel> GetGdprPermissionAsync(CancellationToken token)
        {
            return await _httpClientCallerService.CallHttp(async () =>
            {
                // AdditionalInfo is projected lazily, so it is enumerated each time it is read;
                // a null source throws here, when the projection is made.
                var modelDto = await _orderingProxy.GetGdprPermissionAsync(token);
                return new GdprPermissionModel
                {
                    AdditionalInfo = modelDto.AdditionalInfo.Select(x => new GdprAdditionalInfo{Id = x.Id, Value = x.Value}),
                    ExpirationMonths = modelDto.ExpirationMonths,
                    HasPermission = modelDto.HasPermission,
                    IsFromStaff = modelDto.IsFromStaff,
                    IsOnline = modelDto.IsOnline,
                    Owner = modelDto.Owner,
                    TimeStamp = modelDto.TimeStamp
                };
            }, "GetGdprPermissionAsync");
        }
    }
}
