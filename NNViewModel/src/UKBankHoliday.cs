using System;
using System.Collections.Generic;
using System.Linq;

namespace NNViewModel
{
    /// <summary>
    /// Bank holidays of England and Wales by their standing rules: New Year's Day, Good Friday,
    /// Easter Monday, the first and last Mondays of May, the last Monday of August, Christmas Day
    /// and Boxing Day. A holiday on a weekend gives a substitute day on the next free weekday.
    /// Days moved or added once by proclamation are not included.
    /// </summary>
    public static class UKBankHoliday
    {
        #region Method

        public static bool IsBankHoliday(DateTime date)
        {
            return BankHolidayNames(date.Year).ContainsKey(date.Date);
        }

        public static IList<DateTime> BankHolidays(int year)
        {
            return BankHolidayNames(year).Keys.OrderBy(d => d).ToList();
        }

        public static Dictionary<DateTime, string> BankHolidayNames(int year)
        {
            var names = new Dictionary<DateTime, string>();
            var easter = EasterSunday(year);

            names[easter.AddDays(-2)] = "Good Friday";
            names[easter.AddDays(1)] = "Easter Monday";
            names[FirstMonday(year, 5)] = "Early May bank holiday";
            names[FirstMonday(year, 6).AddDays(-7)] = "Spring bank holiday";
            names[FirstMonday(year, 9).AddDays(-7)] = "Summer bank holiday";

            // Days that fall on a weekday are placed first, so a substitute never takes one. With
            // Christmas on a Sunday, Boxing Day keeps Monday 26 and Christmas moves to Tuesday 27.
            var fixedDays = new[]
            {
                (Date: new DateTime(year, 1, 1), Name: "New Year's Day"),
                (Date: new DateTime(year, 12, 25), Name: "Christmas Day"),
                (Date: new DateTime(year, 12, 26), Name: "Boxing Day")
            };
            foreach (var day in fixedDays.OrderBy(f => IsWeekend(f.Date)))
            {
                Add(names, day.Date, day.Name);
            }
            return names;
        }

        #endregion

        #region Helper

        /// <summary>
        /// A weekend date is replaced by the next weekday that is not already a holiday.
        /// </summary>
        static void Add(Dictionary<DateTime, string> names, DateTime date, string name)
        {
            if (!IsWeekend(date))
            {
                names[date] = name;
                return;
            }
            while (IsWeekend(date) || names.ContainsKey(date))
            {
                date = date.AddDays(1);
            }
            names[date] = name + " (substitute day)";
        }

        static bool IsWeekend(DateTime date)
        {
            return date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday;
        }

        static DateTime FirstMonday(int year, int month)
        {
            var date = new DateTime(year, month, 1);
            return date.AddDays(((int)DayOfWeek.Monday - (int)date.DayOfWeek + 7) % 7);
        }

        /// <summary>
        /// Gregorian Easter Sunday by the anonymous (Meeus/Jones/Butcher) algorithm.
        /// </summary>
        static DateTime EasterSunday(int year)
        {
            int a = year % 19, b = year / 100, c = year % 100, d = b / 4, e = b % 4;
            int f = (b + 8) / 25, g = (b - f + 1) / 3, h = (19 * a + b - d - g + 15) % 30;
            int i = c / 4, k = c % 4, l = (32 + 2 * e + 2 * i - h - k) % 7;
            int m = (a + 11 * h + 22 * l) / 451;
            int month = (h + l - 7 * m + 114) / 31, day = (h + l - 7 * m + 114) % 31 + 1;
            return new DateTime(year, month, day);
        }

        #endregion
    }
}
