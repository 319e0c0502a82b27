/*
 * One placed meal order, with order and canteen ids, date, price, meal kind and alternative with
 * descriptions, and flags for exchange, subsidy and allowed changes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public interface IOrderItemDto
    {
        /// <summary>
        /// Holds an OrderCancellationMode value: None, PlaceToExchange, TakeFromExchange or Cancel.
        /// </summary>
        OrderCancellationMode CancellationMode { get; set; }
        string CanteenDescription { get; set; }
        string CurrencySymbol { get; set; }
        /// <summary>
        /// Date is a DateTimeOffset, so it keeps its offset from UTC.
        /// </summary>
        DateTimeOffset Date { get; set; }
        bool HasSubsidy { get; set; }
        /// <summary>
        /// IdCanteen is an int here, while ICanteenDto uses short.
        /// </summary>
        int IdCanteen { get; set; }
        int IdOrder { get; set; }
        bool IsInExchange { get; set; }
        short MealAlt { get; set; }
        string MealAltDescription { get; set; }
        short MealKind { get; set; }
        string MealKindDescription { get; set; }
        decimal Price { get; set; }
        bool CanChangeCanteen { get; set; }
        bool CanChangeAlternative { get; set; }
    }
}
