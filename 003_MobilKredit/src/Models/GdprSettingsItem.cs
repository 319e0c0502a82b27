/*
 * Holds the single GDPR setting DisabledRevoke; the parameterless constructor leaves it false, and
 * the other sets it directly.
 */
using MobilKredit.Symenex.Models;
using MobilKredit.Services;
using Ordering.Domain.Models;

namespace MobilKredit.Models
{
    public class GdprSettingsItem : IGdprSettingsItemDto
    {
        public GdprSettingsItem()
        {
        }

        public GdprSettingsItem(bool disabledRevoke)
        {
            DisabledRevoke = disabledRevoke;
        }

        public bool DisabledRevoke { get; set; }
    }
}
