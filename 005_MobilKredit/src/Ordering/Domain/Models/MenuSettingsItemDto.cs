/*
 * Holds menu display settings: six show flags, a From/To time window, a VisiblePrices choice, and
 * two nullable support flags.
 */
using MobilKredit.Symenex.Models;

namespace Ordering.Domain.Models
{
	public class MenuSettingsItemDto : IMenuSettingsItemDto
	{
		public MenuSettingsItemDto()
		{
			// The flag constructor chains here, so Time is non-null after either constructor; only
			// its setter can replace it.
			Time = new TimePriceMenuSettingsDto();
		}

		public MenuSettingsItemDto(bool showRemainingMessCount, bool showMealFromExchangeIcon, bool showMealPicture, bool showMealCannotBeOrdered, bool showMassSize, bool showOrderedInMenu) : this()
		{
			ShowRemainingMessCount = showRemainingMessCount;
			ShowMealFromExchangeIcon = showMealFromExchangeIcon;
			ShowMealPicture = showMealPicture;
			ShowMealCannotBeOrdered = showMealCannotBeOrdered;
			ShowMassSize = showMassSize;
			ShowOrderedInMenu = showOrderedInMenu;
		}

		public bool ShowRemainingMessCount { get; set; }
		public bool ShowMealFromExchangeIcon { get; set; }
		public bool ShowMealPicture { get; set; }
		public bool ShowMealCannotBeOrdered { get; set; }
		public bool ShowMassSize { get; set; }
		public bool ShowOrderedInMenu { get; set; }
		public TimePriceMenuSettingsDto Time { get; set; }
		/// <summary>
		/// Both constructors leave VisiblePrices and the two nullable flags below as null.
		/// </summary>
		public VisiblePrices? VisiblePrices { get; set; }
		public bool? IsChangeCanteenAndAlternativeSupported { get; set; }
		public bool? IsPaymentSupported { get; set; }
	}
}
