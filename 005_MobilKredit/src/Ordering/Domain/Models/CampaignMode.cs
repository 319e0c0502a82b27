/*
 * Campaign setting numbered 0 to 2: disabled, enabled, or shown at startup.
 */
namespace Ordering.Domain.Models
{
    public enum CampaignMode
    {
        Disabled = 0,
        Enabled = 1,
        ShowAtStartup = 2
    }
}
