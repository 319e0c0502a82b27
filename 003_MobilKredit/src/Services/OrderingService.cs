/*
 * Wraps an ordering proxy for the app's screens. Each remote call goes through
 * HttpClientCallerService.CallHttp, tagged with the calling method's name, and the returned DTOs
 * are mapped into app-side models such as OrderItem, Canteen, ServiceInfoItem and
 * PaymentItemModel. The last fetched order, order list and canteen list are kept in private
 * properties, and each matching call overwrites them. CreateOrdersGroup makes no server call: it
 * groups orders that are already mapped into day sections, labelled in the language held by
 * _globalInfo.
 */
using Symenex.Common.Services;
using MobilKredit.Symenex.Models;
using MobilKredit.Symenex.Services;
using MobilKredit.Models;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MobilKredit.Services
{
    public class OrderingService : BindableBase
    {
        #region [ Fields ]

        private readonly IOrderingProxy _orderingProxy;
        private readonly IGlobalInformation _globalInfo;
        private readonly HttpClientCallerService _httpClientCallerService;

        #endregion

        #region [ CTor ]
        public OrderingService(IOrderingProxy orderingProxy, IGlobalInformation globalInfo, HttpClientCallerService httpClientCallerService)
        {
            _orderingProxy = orderingProxy;
            _globalInfo = globalInfo;
            _httpClientCallerService = httpClientCallerService;

            Order = new OrderItemDto();
        }
        #endregion
        #region [ Properties ]

        /// <summary>
        /// Holds the DTO from the latest insert or change call; InsertOrderAsync and
        /// ChangeAltOrCanteenOfOrderAsync both overwrite it and then read it.
        /// </summary>
        private OrderItemDto Order { get; set; }
        /// <summary>
        /// Last result of GetOrdersAsync, which may be null; the returned OrderItems are projected
        /// from it.
        /// </summary>
        private IEnumerable<OrderItemDto> CollectionOrder { get; set; }
        /// <summary>
        /// Shared by GetCanteensAsync and GetCanteensByOrderId, so it holds whichever of the two
        /// finished last.
        /// </summary>
        private IEnumerable<CanteenDto> CollectionCanteen { get; set; }

        #endregion

        #region [ Ordering Members ]

        /// <summary>
        /// Created a collection of orders groupd by date
        /// </summary>
        /// <param name="orders"></param>
        /// <returns></returns>
        public ObservableCollection<GroupOrderItemByString> CreateOrdersGroup(List<OrderItem> orders)
        {
            // Get all in days
            var days = orders.Select(x => x.Date.Date).Distinct().ToList();

            // Group by day
            ObservableCollection<GroupOrderItemByString> colGroup = new ObservableCollection<GroupOrderItemByString>();
            // Each distinct calendar day becomes one group, because .Date drops the time, and
            // groups follow the order in which days first appear in the list. For example, orders
            // at 1 Mar 08:00, 2 Mar 12:00 and 1 Mar 18:00 give the days [1 Mar, 2 Mar], so there
            // are two groups and the first holds two orders. An empty list gives an empty
            // collection; a null list throws from Select.
            foreach (var ordersGroup in days.Select(date => new { date, items = orders.Where(x => x.Date.Date == date) }).Select(e => new GroupOrderItemByString(DateTimeHelper.GetDateWithNameOfWeek(e.date, _globalInfo.Language), e.items)))
            {
                colGroup.Add(ordersGroup);
            }

            return colGroup;
        }

        /// <summary>
        /// Sends the menu item id, keeps the server's order DTO in Order, then copies it field by
        /// field into an OrderItem.
        /// </summary>
        public async Task<OrderItem> InsertOrderAsync(int idMenuItem, CancellationToken token)
        {
            Order = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.InsertOrderAsync(idMenuItem, token), nameof(InsertOrderAsync));

            // This fifteen-field mapping is repeated in ChangeAltOrCanteenOfOrderAsync and
            // GetOrdersAsync, so any new OrderItem field has to be added in all three places.
            return new OrderItem(
                    Order.IdOrder,
                    Order.Date,
                    Order.IdCanteen,
                    Order.CanteenDescription,
                    Order.MealKind,
                    Order.MealKindDescription,
                    Order.MealAlt,
                    Order.MealAltDescription,
                    Order.Price,
                    Order.CurrencySymbol,
                    Order.HasSubsidy,
                    Order.IsInExchange,
                    Order.CancellationMode,
                    Order.CanChangeAlternative,
                    Order.CanChangeCanteen);
        }

        /// <summary>
        /// Changes the alternative and/or canteen of an existing order; the server's updated order
        /// replaces Order and is mapped in the same way as in InsertOrderAsync.
        /// </summary>
        public async Task<OrderItem> ChangeAltOrCanteenOfOrderAsync(int idOrder, DateTime date, short alternative, short idCanteen, CancellationToken token)
        {
            Order = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.ChangeAltOrCanteenOfOrderAsync(idOrder, date, alternative, idCanteen, token), nameof(ChangeAltOrCanteenOfOrderAsync));

            return new OrderItem(
                    Order.IdOrder,
                    Order.Date,
                    Order.IdCanteen,
                    Order.CanteenDescription,
                    Order.MealKind,
                    Order.MealKindDescription,
                    Order.MealAlt,
                    Order.MealAltDescription,
                    Order.Price,
                    Order.CurrencySymbol,
                    Order.HasSubsidy,
                    Order.IsInExchange,
                    Order.CancellationMode,
                    Order.CanChangeAlternative,
                    Order.CanChangeCanteen);
        }

        /// <summary>
        /// Not async: the task from CallHttp is returned as is, because nothing has to be mapped
        /// afterwards.
        /// </summary>
        public Task LogoutAsync(CancellationToken token)
        {
           return _httpClientCallerService.CallHttp(async () => await _orderingProxy.LogoutAsync(token), nameof(LogoutAsync));
        }

        public async Task<ServiceInfoItem> GetOrderingServiceInfoAsync(CancellationToken token)
        {
            var serviceInfo = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetServiceInfoAsync(token), nameof(GetOrderingServiceInfoAsync));

            // Only the version is carried over from the service info DTO.
            return new ServiceInfoItem(serviceInfo.Version);
        }

        public async Task<PaymentItemModel> ChargeAccountAsync(decimal amount, string language, CancellationToken token)
        {
            // The language is passed through to the proxy unchanged, and the whole DTO is handed
            // to PaymentItemModel.
            var dto = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.ChargeAccountAsync(amount, language, token), nameof(ChargeAccountAsync));

            return new PaymentItemModel(dto);
        }

        public Task CancelOrderAsync(int idOrder, CancellationToken token)
        {
            return _httpClientCallerService.CallHttp(async () => await _orderingProxy.CancelOrderAsync(idOrder, token), nameof(CancelOrderAsync));
        }

        /// <summary>
        /// Null canteen or date filters are forwarded to the proxy as they are.
        /// </summary>
        public async Task<IEnumerable<OrderItem>> GetOrdersAsync(
                short? idCanteen,
                DateTime? startDate,
                DateTime? endDate,
                CancellationToken token)
        {
            CollectionOrder = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetOrdersAsync(idCanteen, startDate, endDate, token), nameof(GetOrdersAsync));

            // Because of the null-conditional, this returns null instead of an empty sequence when
            // no collection comes back. Select is deferred, so fresh OrderItems are built each
            // time the result is enumerated.
            return CollectionOrder?.Select(x => new OrderItem(
                            x.IdOrder,
                            x.Date,
                            x.IdCanteen,
                            x.CanteenDescription,
                            x.MealKind,
                            x.MealKindDescription,
                            x.MealAlt,
                            x.MealAltDescription,
                            x.Price,
                            x.CurrencySymbol,
                            x.HasSubsidy,
                            x.IsInExchange,
                            x.CancellationMode,
                            x.CanChangeAlternative,
                            x.CanChangeCanteen));
        }

        public async Task<IEnumerable<Canteen>> GetCanteensAsync(DateTime date, CancellationToken token)
        {
            CollectionCanteen = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetCanteensAsync(date, token), nameof(GetCanteensAsync));

            // Returns null when no collection comes back; the deferred mapping keeps only the id
            // and description of each canteen.
            return CollectionCanteen?.Select(x => new Canteen(x.IdCanteen, x.CanteenDescription));
        }

        /// <summary>
        /// Works like GetCanteensAsync but also passes an order id to the proxy, and it overwrites
        /// the same CollectionCanteen.
        /// </summary>
        public async Task<IEnumerable<Canteen>> GetCanteensByOrderId(DateTime date, int orderId, CancellationToken token)
        {
            CollectionCanteen = await _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetCanteensByOrderId(date, orderId, token), nameof(GetCanteensByOrderId));

            return CollectionCanteen?.Select(x => new Canteen(x.IdCanteen, x.CanteenDescription));
        }

        /// <summary>
        /// Returns the proxy's collection directly, with no mapping and no cached copy.
        /// </summary>
        public Task<Collection<OrderingDate>> GetOrderingDatesAsync(CancellationToken token) => _httpClientCallerService.CallHttp(async () => await _orderingProxy.GetOrderingDatesAsync(token), nameof(GetOrderingDatesAsync));
        #endregion
    }
}
