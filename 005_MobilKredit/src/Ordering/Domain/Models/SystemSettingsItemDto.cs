/*
 * Collects system-wide settings, such as currency, feature flags, campaign mode, authorization
 * type and login prefix, together with nested menu and GDPR settings.
 */
using MobilKredit.Symenex.Models;

namespace Ordering.Domain.Models
{
	public class SystemSettingsItemDto: ISystemSettingsItemDto
	{
		public SystemSettingsItemDto()
		{
			// Creating both nested objects here means MenuSettings, its Time, and GdprSettings all
			// start non-null.
			MenuSettings = new MenuSettingsItemDto();
			GdprSettings = new GdprSettingsItemDto();
		}

		public string CurrencySymbol { get; set; }
		public bool VoucherSystemEnabled { get; set; }
		public bool PictogramsEnabled { get; set; }
		public MenuSettingsItemDto MenuSettings { get; set; }
		public CampaignMode CampaignMode { get; set; }
		public bool SalesSupport { get; set; }
		public bool GdprSupport { get; set; }
		public GdprSettingsItemDto GdprSettings { get; set; }
		public bool FilterByMealKind { get; set; }
		public bool IsReceivables { get; set; }
		public bool CanNotOrder { get; set; }
		public bool IsSmsMessages { get; set; }
		public AuthorizationType? AuthorizationType { get; set; }
		public string PrefixLogin { get; set; }
	}
}
