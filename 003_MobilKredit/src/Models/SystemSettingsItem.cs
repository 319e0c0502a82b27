/*
 * Installation-wide switches the app reads: currency symbol, vouchers, pictograms, campaign mode,
 * sales, GDPR, meal-kind filtering, receivables, the ordering block, messages and authorization
 * type, plus nested menu and GDPR settings. Most values are fixed by the constructor; only
 * GdprSupport and IsSmsMessages can change later.
 */
using MobilKredit.Symenex.Models;
using Ordering.Domain;
using Ordering.Domain.Models;
using System;

namespace MobilKredit.Models
{
    public class SystemSettingsItem : ISystemSettingsItemDto
    {
        public SystemSettingsItem()
        {
            // With this constructor the nested settings are never null, so readers can use
            // MenuSettings and GdprSettings directly.
            MenuSettings = new MenuSettingsItem();
            GdprSettings = new GdprSettingsItem();
        }

        public SystemSettingsItem(
            string currencySymbol,
            bool voucherSystemEnabled,
            bool pictogramsEnabled,
            MenuSettingsItem menuSettings,
            CampaignMode campaignMode,
            bool salesSupport,
            bool gdprSupport,
            bool filterByMealKind,
            bool isReceivables,
            bool canNotOrder,
            bool isSmsMessages,
            GdprSettingsItem gdprSettingsItem,
            AuthorizationType? authorizationType)
        {
            CurrencySymbol = currencySymbol;
            VoucherSystemEnabled = voucherSystemEnabled;
            PictogramsEnabled = pictogramsEnabled;
            // Taken as given, so a null argument leaves the nested settings null, unlike with the
            // parameterless constructor.
            MenuSettings = menuSettings;
            CampaignMode = campaignMode;
            SalesSupport = salesSupport;
            GdprSupport = gdprSupport;
            FilterByMealKind = filterByMealKind;
            IsReceivables = isReceivables;
            CanNotOrder = canNotOrder;
            IsSmsMessages = isSmsMessages;
            GdprSettings = gdprSettingsItem;
            AuthorizationType = authorizationType;
        }

        public string CurrencySymbol { get; }

        public bool VoucherSystemEnabled { get; }

        public bool PictogramsEnabled { get; }

        public MenuSettingsItem MenuSettings { get; }

        public CampaignMode CampaignMode { get; }

        public bool SalesSupport { get; }

        public bool GdprSupport { get; set; }

        public GdprSettingsItem GdprSettings { get; }

        public bool FilterByMealKind { get; }
        public bool IsReceivables { get; }

        public bool CanNotOrder { get; }

        public bool IsSmsMessages { get; set; }

        public Symenex.Models.AuthorizationType? AuthorizationType { get; }

        /// <summary>
        /// The interface expects DTO types this class does not hold, so reading these members
        /// through ISystemSettingsItemDto throws NotSupportedException; code must read the class's
        /// own properties instead.
        /// </summary>
        MenuSettingsItemDto ISystemSettingsItemDto.MenuSettings => throw new NotSupportedException();

        GdprSettingsItemDto ISystemSettingsItemDto.GdprSettings => throw new NotSupportedException();
    }
}
