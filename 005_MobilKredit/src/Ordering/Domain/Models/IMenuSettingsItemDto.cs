/*
 * Flags that control what a menu shows; ShowOrderedInMenu is the only one with just a getter.
 */
using Newtonsoft.Json;

namespace Ordering.Domain.Models
{
    public interface IMenuSettingsItemDto
    {
        bool ShowMealCannotBeOrdered { get; set; }
        bool ShowMealFromExchangeIcon { get; set; }
        bool ShowMealPicture { get; set; }
        bool ShowRemainingMessCount { get; set; }
        /// <summary>
        /// The JSON field ShowMessSize binds to ShowMassSize through this attribute.
        /// </summary>
        [JsonProperty(PropertyName = "ShowMessSize")]
        bool ShowMassSize { get; set; }
        bool ShowOrderedInMenu { get; }
    }
}
