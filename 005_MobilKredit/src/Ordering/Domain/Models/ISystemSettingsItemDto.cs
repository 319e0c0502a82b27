/*
 * Read-only system settings: campaign mode, currency, menu and GDPR settings, several feature
 * flags and an optional authorization type.
 */
using MobilKredit.Symenex.Models;
using System.ComponentModel.DataAnnotations;

namespace Ordering.Domain.Models
{
    public interface ISystemSettingsItemDto
    {
        CampaignMode CampaignMode { get; }
        string CurrencySymbol { get; }
        MenuSettingsItemDto MenuSettings { get; }
        bool PictogramsEnabled { get; }
        bool VoucherSystemEnabled { get; }
        bool SalesSupport { get; }
        bool GdprSupport { get; }
        GdprSettingsItemDto GdprSettings { get; }
        bool FilterByMealKind { get; }
        bool CanNotOrder { get; }
        bool IsSmsMessages { get; }
        /// <summary>
        /// This is nullable, so the settings may carry no AuthorizationType at all.
        /// </summary>
        AuthorizationType? AuthorizationType { get; }
    }
}
