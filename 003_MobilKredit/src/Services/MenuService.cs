/*
 * Loads a canteen's menu and menu details from the ordering proxy and turns them into the app's
 * item models. It also groups menu items by meal kind for list display and checks whether a
 * time-limited menu item can be chosen now. Each proxy call goes through
 * HttpClientCallerService.CallHttp, together with the calling method's name. MenuAsync adds the
 * pictograms for each item, taken from PictogramService, and the date that was requested. The
 * grouping helpers and the time check work only on items already in memory.
 */
using MobilKredit.Symenex.Services;
using MobilKredit.Symenex.Models;
using MobilKredit.Exceptions;
using MobilKredit.Extensions;
using MobilKredit.Models;
using MobilKredit.Resources;
using Ordering.Domain.Models;
using Prism.Mvvm;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;
using System.Collections;
using Microsoft.AppCenter.Crashes;
namespace MobilKredit.Services
{
    public class MenuService : BindableBase
    {
        private readonly IOrderingProxy _orderingProxy;
        private readonly IGlobalInformation _globalInfo;
        private readonly PictogramService _pictogramService;
        private readonly HttpClientCallerService _httpClientCallerService;
        private Canteen _canteen;

        /// <summary>
        /// BindableBase.SetProperty raises PropertyChanged only when the new canteen differs from
        /// the stored one.
        /// </summary>
        public Canteen Canteen
        {
            get => _canteen;
            set => SetProperty(ref _canteen, value);
        }

        public MenuService(IOrderingProxy orderingProxy, IGlobalInformation globalInfo, PictogramService pictogramService, HttpClientCallerService httpClientCallerService)
        {
            _pictogramService = pictogramService;
            _httpClientCallerService = httpClientCallerService;
            _orderingProxy = orderingProxy;
            _globalInfo = globalInfo;
        }

        /// <summary>
        /// The date passed in is copied onto every MenuItem, so later checks such as
        /// CheckMenuInTimeRange can compare it with today.
        /// </summary>
        public async Task<IEnumerable<MenuItem>> MenuAsync(DateTime date, short idCanteen, CancellationToken token)
        {
            var menu = await _httpClientCallerService.CallHttp<Collection<MenuItemDto>>(async () => await _orderingProxy.GetMenuAsync(date, idCanteen, token), 
                nameof(MenuAsync));


            // Select runs lazily, so the DTO-to-MenuItem mapping and the pictogram lookup run
            // again every time the result is enumerated; callers that enumerate it more than once
            // should materialise it first.
            return menu.Select(x => new MenuItem(x.IdMenuItem,
                x.MealKind,
                x.MealKindDescription,
                x.MealAlt,
                x.Price,
                x.Price2,
                x.CurrencySymbol,
                x.IsFromExchange,
                x.ExistPicture,
                x.ExistDetail,
                x.MealAltDescription,
                x.RemainingMessCount,
                x.UnorderableMessage,
                x.Allergens,
                x.PictogramIds,
                x.Note,
                _pictogramService.GetPictogramFromID(x.PictogramIds),
                x.MassSize,
                x.IsOrdered,
                date
               ));
        }
        /// <summary>
        /// The task is returned without awaiting it, and size and quality are passed to the proxy
        /// unchanged.
        /// </summary>
        public Task<byte[]> GetMenuImageAsync(int idMenuItem, CancellationToken token, double sizeX = 0, double sizeY = 0, int quality = 3)
        {
            return _httpClientCallerService.CallHttp<byte[]>(async () => await _orderingProxy.GetMenuImageAsync(idMenuItem, token, sizeX, sizeY, quality),
               nameof(GetMenuImageAsync));
        }
        public async Task<IEnumerable<MenuDetailItem>> GetMenuDetailAsync(int idMenuItem, CancellationToken token)
        {
            var menuDetail = await _httpClientCallerService.CallHttp<Collection<MenuDetailItemDto>>(async () => await _orderingProxy.GetMenuDetailAsync(idMenuItem, token),
               nameof(GetMenuDetailAsync));


            return menuDetail.Select(x => new MenuDetailItem(
                x.Name,
                x.SupplierName,
                x.SupplierUrl,
                x.IsRegional));
        }

        /// <summary>
        /// The result holds each meal kind description once, even when several items share it.
        /// </summary>
        public List<string> GetMealKindDescription(List<Models.MenuItem> menu)
        {
            return menu.Select(x => x.MealKindDescription).Distinct().ToList();
        }

        /// <summary>
        /// The collection always holds exactly one group under kindMeal, and that group is empty
        /// when no item matches.
        /// </summary>
        public ObservableCollection<Grouping<string, MenuItem>> CreateMenuGroupBySpecificKind(List<MenuItem> menu, string kindMeal)
        {
            ObservableCollection<Grouping<string, MenuItem>> result = new ObservableCollection<Grouping<string, MenuItem>>();

            var menuToAdd = menu.Where(x => x.MealKindDescription == kindMeal);
            result.Add(new Grouping<string, MenuItem>(kindMeal, menuToAdd));

            return result;
        }
        public ObservableCollection<MenuListView> CreateMenuGroup(List<MenuItem> menu, string kindMealSelected = null)
        {

            // The localised "all kinds" entry means no filter, so it is turned into null before
            // the loop.
            if (kindMealSelected == Resources.MobilKredit.AllKindMeal)
            {
                kindMealSelected = null;
            }

            var kindMeal = GetMealKindDescription(menu);
            ObservableCollection<MenuListView> result = new ObservableCollection<MenuListView>();
            foreach (var kind in kindMeal)
            {
                // A selected kind that matches no description gives an empty collection.
                if (kindMealSelected != null && kind != kindMealSelected)
                    continue;

                // The Where query is deferred, so the group reads the menu list whenever it is
                // enumerated; the per-iteration kind variable keeps each group bound to its own
                // kind.
                var menuToAdd = menu.Where(x => x.MealKindDescription == kind);
                result.Add(new MenuListView(kind, menuToAdd));
            }
            return result;
        }
        /// <summary>
        /// Items without TimePriceMenuSettings are always in range. Otherwise, the current time of
        /// day must lie between From and To inclusive, and the item's date must be today. For
        /// example, with From 11:00 and To 14:00, an item for today passes at 12:30 but fails at
        /// 15:00, and an item for tomorrow fails even at 12:30. A window whose From is later than
        /// its To matches no time of day.
        /// </summary>
        public static bool CheckMenuInTimeRange(MenuItem menuItem)
        {
            if (menuItem.MenuSetting.TimePriceMenuSettings != null)
            {
                if (menuItem.MenuSetting.TimePriceMenuSettings.From <= DateTime.Now.TimeOfDay &&
                    menuItem.MenuSetting.TimePriceMenuSettings.To >= DateTime.Now.TimeOfDay)
                {
                    if (menuItem.SelectedDateTimeMenu.Date != DateTime.Now.Date)
                        return false;
                }
                else //if not in time range
                {
                    return false;
                }

            }

            return true;
        }
    }
}
