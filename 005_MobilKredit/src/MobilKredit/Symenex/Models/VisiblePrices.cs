/*
 * Which prices are shown; Both is 0, so it is the default value of this enum.
 */
using Newtonsoft.Json;

namespace MobilKredit.Symenex.Models
{
    public enum VisiblePrices
    {
        Both = 0,
        Subsidized = 1,
        Unsubsidized = 2,
        None = 3
    }
}
