/*
 * Carries one meal order as returned by GetOrdersAsync, InsertOrderAsync and
 * ChangeAltOrCanteenOfOrderAsync. Date is a DateTimeOffset, so the offset sent by the server is
 * kept. IdCanteen is an int here while CanteenDto uses a short. The CanChange flags and
 * CancellationMode state which changes the order still allows.
 */
using System;

namespace MobilKredit.Symenex.Models
{
    public class OrderItemDto : IOrderItemDto
    {
        public OrderItemDto()
        {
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

        public string CurrencySymbol { get; set; }

        public bool HasSubsidy { get; set; }

        public bool IsInExchange { get; set; }

        public bool CanChangeCanteen { get; set; }

        public bool CanChangeAlternative { get; set; }

        public OrderCancellationMode CancellationMode { get; set; }
    }
}
