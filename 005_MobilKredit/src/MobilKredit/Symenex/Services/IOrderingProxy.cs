/*
 * Asynchronous client contract for the ordering service, covering login and session, menus and
 * orders, account balance and history, GDPR, campaigns, sales slips, accommodation and messages.
 * Every method takes a CancellationToken, so callers can abandon a pending request; IsExistSession
 * is the only one that gives the token a default. Results come back as concrete Dto types, and
 * most lists are wrapped in a Collection.
 */
using MobilKredit.Symenex.Models;
using Ordering.Domain.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace MobilKredit.Symenex.Services
{
    public interface IOrderingProxy
    {
        Task<AccountBalanceDto> AccountBalance(CancellationToken token);
        /// <summary>
        /// Returns a PaymentItemDto with an id, an amount and a redirect URL; the language is
        /// passed as a plain string.
        /// </summary>
        Task<PaymentItemDto> ChargeAccountAsync(decimal amount, string language, CancellationToken token);

        /// <summary>
        /// Takes the order id and its date together with the new alternative and the short canteen
        /// id, and returns the resulting order.
        /// </summary>
        Task<OrderItemDto> ChangeAltOrCanteenOfOrderAsync(int idOrder, DateTime date, short alternative, short idCanteen, CancellationToken token);

        /// <summary>
        /// This is the only method here with a defaulted token, so it can be called without passing
        /// one.
        /// </summary>
        Task<bool> IsExistSession(CancellationToken token = default(CancellationToken));
        Task<Collection<PictogramItemDto>> GetPictogramsAsync(CancellationToken token);
        Task<CampaignQuestionItemDto> SetAnswerAsync(int idQuestion, int idAnswer, CancellationToken token);
        Task<Collection<CampaignQuestionItemDto>> GetCampaignsAllAsync(CancellationToken token);
        Task<GdprModelDto> GetGdprModelAsync(CancellationToken token);
        /// <summary>
        /// sizeX and sizeY default to 0 and quality to 3; the token comes before them because C#
        /// requires optional parameters to come last.
        /// </summary>
        Task<byte[]> GetMenuImageAsync(int idMenuItem, CancellationToken token, double sizeX = 0, double sizeY = 0, int quality = 3);
        Task<string> LoginAsync(string username, string password, CancellationToken token);
        Task CancelOrderAsync(int idOrder, CancellationToken token);
        /// <summary>
        /// The canteen and both dates are nullable, so any of them may be passed as null.
        /// </summary>
        Task<Collection<OrderItemDto>> GetOrdersAsync(short? idCanteen, DateTime? startDate, DateTime? endDate, CancellationToken token);
        Task<OrderItemDto> InsertOrderAsync(int idMenuItem, CancellationToken token);

        /// <summary>
        /// Unlike most list methods here, this returns an IEnumerable rather than a Collection.
        /// </summary>
        Task<IEnumerable<CanteenDto>> GetCanteensByOrderId(DateTime date, int orderId, CancellationToken token);
        Task<Collection<MenuDetailItemDto>> GetMenuDetailAsync(int idMenuItem, CancellationToken token);
        Task LogoutAsync(CancellationToken token);
        Task<Collection<AccountHistoryItemDto>> GetAccountHistoryAsync(DateTime startDate, DateTime endDate, CancellationToken token);
        Task<Collection<CanteenDto>> GetCanteensAsync(DateTime date, CancellationToken token);
        Task<Collection<MenuItemDto>> GetMenuAsync(DateTime date, short idCanteen, CancellationToken token);
        Task<Collection<OrderingDate>> GetOrderingDatesAsync(CancellationToken token);
        Task<ServiceInfoItemDto> GetServiceInfoAsync(CancellationToken token);
        Task<SystemSettingsItemDto> GetSystemSettingsAsync(CancellationToken token);
        Task<UserInfoDto> GetUserInfoAsync(CancellationToken token);
        /// <summary>
        /// Takes a card number along with the username and password, and returns a string like
        /// LoginAsync.
        /// </summary>
        Task<string> LoginByCardAsync(string cardNumber, string username, string password, CancellationToken token);
        Task<Collection<SalesSlipItemDto>> GetSalesSlips(DateTime startDate, DateTime endDate, CancellationToken token);
        Task<string> GetSalesSlipPreview(long salesSlipNumber, CancellationToken token);
        Task<bool> AddGdprPermissionAsync(CancellationToken token);
        Task<OidcLoginSettingsItemDto> GetOidcLoginSettings(CancellationToken token);
        /// <summary>
        /// endNutrition is the only argument passed to the GDPR revocation call.
        /// </summary>
        Task<bool> CancelGdprPermissionAsync(bool endNutrition, CancellationToken token);
        Task<GdprPermissionModelDto> GetGdprPermissionAsync(CancellationToken token);
        Task<Collection<AccommodationReceivablesDto>> GetAccommodationReceivables(DateTime startDate, DateTime endDate, CancellationToken token);

        Task<bool> IsUserInAccommodation(CancellationToken token);
        Task<Collection<SmsMessagesDto>> GetSmsMessages(CancellationToken token);
        /// <summary>
        /// Takes the message id and a readed flag and returns a nullable DateTime, which has the
        /// same type as a message's ReadDate.
        /// </summary>
        Task<DateTime?> SetSmsMessageAsReaded(int messageId, bool readed, CancellationToken token);
        Task<bool> IsUnreadSmsMessages(CancellationToken token);
    }

}
