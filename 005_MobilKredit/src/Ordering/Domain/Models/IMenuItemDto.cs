/*
 * Read-only menu item: its id, meal kind and alternative, two nullable prices, note, allergens,
 * pictogram ids, remaining count, and flags for picture, detail, exchange origin and ordered
 * state.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Ordering.Domain.Models
{
    public interface IMenuItemDto
    {
        IEnumerable<string> Allergens { get; }
        string CurrencySymbol { get; }
        bool ExistDetail { get; }
        bool? ExistPicture { get; }
        int IdMenuItem { get; }
        bool? IsFromExchange { get; }
        short MealAlt { get; }
        string MealAltDescription { get; }
        short MealKind { get; }
        string MealKindDescription { get; }
        string Note { get; }
        IEnumerable<int> PictogramIds { get; }
        decimal? Price { get; }
        decimal? Price2 { get; }
        int? RemainingMessCount { get; }
        string UnorderableMessage { get; }
        /// <summary>
        /// JsonProperty maps the JSON field MessSize onto MassSize, so the attribute's name and the
        /// property name must both stay as written.
        /// </summary>
        [JsonProperty(PropertyName = "MessSize")]
        string MassSize { get; }

        bool IsOrdered { get; }
    }
}
