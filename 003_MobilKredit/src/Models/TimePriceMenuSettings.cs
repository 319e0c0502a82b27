/*
 * A time-of-day window with an optional start and end, stored as given with no ordering or range
 * checks.
 */
using MobilKredit.Services;
using Ordering.Domain.Models;
using System;
using System.Linq;

namespace MobilKredit.Models
{
    public class TimePriceMenuSettings
    {
        public TimePriceMenuSettings(TimeSpan? from, TimeSpan? to)
        {
            From = from;
            To = to;
        }

        public TimeSpan? From { get; set; }
        public TimeSpan? To { get; set; }

    }
}
