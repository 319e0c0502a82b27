/*
 * Settable shape of one account history row, with movement and deposit amounts, dates,
 * descriptions, location, currency and kind.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MobilKredit.Symenex.Models
{
    public interface IAccountHistoryItemDto
    {
        decimal AccountMovement { get; set; }
        DateTime? ActionDateTime { get; set; }
        string ActionDescription { get; set; }
        string ActionLocation { get; set; }
        string CanteenDescription { get; set; }
        string CurrencySymbol { get; set; }
        DateTime Date { get; set; }
        decimal Deposit { get; set; }
        /// <summary>
        /// ItemType holds an AccountHistoryItemType value, such as CashDeposit or MealOrder.
        /// </summary>
        AccountHistoryItemType ItemType { get; set; }
        /// <summary>
        /// Total is a string, unlike the decimal amounts above.
        /// </summary>
        string Total { get; set; }
    }
}
