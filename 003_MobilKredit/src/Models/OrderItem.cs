/*
 * Mutable record of one placed meal order: date, canteen, meal kind and alternative, price with
 * currency, subsidy and exchange flags, cancellation mode, and whether the canteen or alternative
 * may change. The copy constructor lets a caller edit a duplicate without touching the original.
 * BindingPrice formats the price for display.
 */
using MobilKredit.Symenex.Models;
using System;
using System.Numerics;
using System.Runtime.CompilerServices;

namespace MobilKredit.Models
{
    public class OrderItem : IOrderItemDto
    {
        /// <summary>
        /// PriceTitle is not among the parameters and stays null.
        /// </summary>
        public OrderItem(int idOrder, DateTimeOffset date, int idCanteen, string canteenDescription, short mealKind, string mealKindDescription,
            short mealAlt, string mealAltDescription, decimal price, string currencySymbol, bool hasSubsidy, bool isInExchange, OrderCancellationMode cancellationMode,
            bool canChangeAlternative, bool canChangeCanteen)
        {
            IdOrder = idOrder;
            Date = date;
            IdCanteen = idCanteen;
            CanteenDescription = canteenDescription;
            MealKind = mealKind;
            MealKindDescription = mealKindDescription;
            MealAlt = mealAlt;
            MealAltDescription = mealAltDescription;
            Price = price;
            CurrencySymbol = currencySymbol;
            HasSubsidy = hasSubsidy;
            IsInExchange = isInExchange;
            CanChangeAlternative = canChangeAlternative;
            CanChangeCanteen = canChangeCanteen;
            CancellationMode = cancellationMode;
        }

        public OrderItem()
        {
        }

        /// <summary>
        /// Copies member by member, and every copied member is a value type or string, so the copy
        /// shares nothing mutable. PriceTitle is not copied and stays null, and a null source
        /// throws NullReferenceException.
        /// </summary>
        public OrderItem(OrderItem orderItem)
        {
            IdOrder = orderItem.IdOrder;
            Date = orderItem.Date;
            IdCanteen = orderItem.IdCanteen;
            CanteenDescription = orderItem.CanteenDescription;
            MealKind = orderItem.MealKind;
            MealKindDescription = orderItem.MealKindDescription;
            MealAlt = orderItem.MealAlt;
            MealAltDescription = orderItem.MealAltDescription;
            Price = orderItem.Price;
            CurrencySymbol = orderItem.CurrencySymbol;
            HasSubsidy = orderItem.HasSubsidy;
            IsInExchange = orderItem.IsInExchange;
            CanChangeAlternative = orderItem.CanChangeAlternative;
            CanChangeCanteen = orderItem.CanChangeCanteen;
            CancellationMode = orderItem.CancellationMode;
        }

        public int IdOrder { get; set; }

        public DateTimeOffset Date { get; set; }

        public int IdCanteen { get; set; }

        public string CanteenDescription { get; set; }

        public short MealKind { get; set; }

        public string MealKindDescription { get; set; }

        public short MealAlt { get; set; }

        public string MealAltDescription { get; set; }

        public decimal Price { get; set; }

        /// <summary>
        /// Filled only through this setter; no constructor sets it.
        /// </summary>
        public string PriceTitle { get; set; }

        public string CurrencySymbol { get; set; }

        public bool HasSubsidy { get; set; }

        public bool IsInExchange { get; set; }

        public bool CanChangeCanteen { get; set; }

        public bool CanChangeAlternative { get; set; }

        public OrderCancellationMode CancellationMode { get; set; }

        public string BindingPrice
        {
            // Two decimals in the current culture, then the symbol: 12.5 with "EUR" gives "12.50
            // EUR", and a null symbol leaves a trailing space.
            get { return Price.ToString("n2") + " " + CurrencySymbol; }
        }
    }
}
