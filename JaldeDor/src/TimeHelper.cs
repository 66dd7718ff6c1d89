using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeDor
{
    /// <summary>
    /// Times of day that can be booked: every quarter hour from 08:00 to 16:45.
    /// </summary>
    public static class TimeHelper
    {
        public static IList<TimeSpan> QuarterHours { get; } = Enumerable.Range(8 * 4, 9 * 4).Select(q => TimeSpan.FromMinutes(q * 15)).ToList();
    }
}
