/*
 * One entry from GetOrderingDatesAsync: a date and an integer Stav value.
 */
using System;

namespace MobilKredit.Symenex.Models
{
    public class OrderingDate
    {
        public DateTime Date { get; set; }

        public int Stav { get; set; }
    }
}
