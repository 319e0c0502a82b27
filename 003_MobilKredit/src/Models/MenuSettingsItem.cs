/*
 * Menu display and feature switches from the system settings: which extras a dish row shows, which
 * prices are visible, and whether canteen or alternative changes and payments are supported.
 * MenuItem reads ShowRemainingMessCount, ShowMealPicture, ShowMassSize and VisiblePrices to build
 * its columns.
 */
using Ordering.Domain.Models;

namespace MobilKredit.Models
{
    public class MenuSettingsItem : IMenuSettingsItemDto
    {
        /// <summary>
        /// Every switch starts false and VisiblePrices starts at the enum's zero value.
        /// </summary>
        public MenuSettingsItem()
        {
        }

        public MenuSettingsItem(bool showRemainingMessCount, bool showMealFromExchangeIcon, bool showMealPicture, bool showMealCannotBeOrdered,
            bool showMassSize, bool showOrderedInMenu, Symenex.Models.VisiblePrices visiblePrices, bool isChangeCanteenAndAlternativeSupported, bool isPaymentSupported)
        {
            ShowRemainingMessCount = showRemainingMessCount;
            ShowMealFromExchangeIcon = showMealFromExchangeIcon;
            ShowMealPicture = showMealPicture;
            ShowMealCannotBeOrdered = showMealCannotBeOrdered;
            ShowMassSize = showMassSize;
            ShowOrderedInMenu = showOrderedInMenu;
            VisiblePrices = visiblePrices;
            IsChangeCanteenAndAlternativeSupported = isChangeCanteenAndAlternativeSupported;
            IsPaymentSupported = isPaymentSupported;
            // The time window is not among the arguments; it stays null until assigned later.
            TimePriceMenuSettings = null;
        }

        public bool ShowRemainingMessCount { get; set; }

        public bool ShowMealFromExchangeIcon { get; set; }

        public bool ShowMealPicture { get; set; }

        public bool ShowMealCannotBeOrdered { get; set; }

        public Symenex.Models.VisiblePrices VisiblePrices { get; set; }

        public bool ShowMassSize { get; set; }

        public bool ShowOrderedInMenu { get; set; }
        public TimePriceMenuSettings TimePriceMenuSettings { get; set; }
        public bool IsChangeCanteenAndAlternativeSupported { get; set; }
        public bool IsPaymentSupported { get; set; }
    }
}
