/*
 * Checks the calendar helpers the month grid relies on. UKBankHoliday builds each year's holiday
 * dates and names, including weekend substitutes. HijriCalender turns a Gregorian day into a Hijri
 * day, month name and year. StringToPhoneConverter.IsValid decides whether a number may be sent an
 * SMS.
 */
using System;
using System.Linq;
using NNViewModel;
using NNViewModel.Converters;
using NNViewModel.IslamicCalender;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules behind the calendar's month grid: bank holidays, Hijri dates, and the phone check
    /// used before an SMS is sent.
    /// </summary>
    public class CalendarTests
    {
        [Fact]
        public void BankHolidaysOfAYearFollowTheRules()
        {
            // The eight dates must come back in exactly this order, and formatting them as
            // yyyy-MM-dd makes the comparison by day alone.
            var expected = new[] { "2024-01-01", "2024-03-29", "2024-04-01", "2024-05-06", "2024-05-27", "2024-08-26", "2024-12-25", "2024-12-26" };
            Assert.Equal(expected, UKBankHoliday.BankHolidays(2024).Select(d => d.ToString("yyyy-MM-dd")));
            // BankHolidayNames is a dictionary keyed by DateTime, so the key here is a bare date
            // at midnight.
            Assert.Equal("Easter Monday", UKBankHoliday.BankHolidayNames(2024)[new DateTime(2024, 4, 1)]);
        }

        [Theory]
        // Christmas on Saturday: both days move to Monday 27 and Tuesday 28.
        [InlineData(2021, "2021-12-27", "Christmas Day (substitute day)")]
        [InlineData(2021, "2021-12-28", "Boxing Day (substitute day)")]
        // Christmas on Sunday: Boxing Day keeps Monday 26 and Christmas takes Tuesday 27.
        [InlineData(2022, "2022-12-26", "Boxing Day")]
        [InlineData(2022, "2022-12-27", "Christmas Day (substitute day)")]
        // New Year's Day on Sunday.
        [InlineData(2023, "2023-01-02", "New Year's Day (substitute day)")]
        public void WeekendHolidaysGetSubstituteDays(int year, string date, string name)
        {
            // DateTime.Parse of a bare date gives midnight, matching the dictionary's keys; in
            // 2021 both days fall on the weekend, so each moves two days.
            Assert.Equal(name, UKBankHoliday.BankHolidayNames(year)[DateTime.Parse(date)]);
        }

        [Fact]
        public void IsBankHolidayIgnoresTimeAndWeekendDates()
        {
            // A time of day on a holiday still counts as that holiday.
            Assert.True(UKBankHoliday.IsBankHoliday(new DateTime(2024, 12, 25, 15, 30, 0)));
            // 1 January 2023 is a Sunday and its holiday is kept on the 2nd, so the Sunday itself
            // is not a bank holiday.
            Assert.False(UKBankHoliday.IsBankHoliday(new DateTime(2023, 1, 1)));
            // Christmas Eve is an ordinary working day.
            Assert.False(UKBankHoliday.IsBankHoliday(new DateTime(2024, 12, 24)));
        }

        [Theory]
        [InlineData("2024-03-11", 1, "Ramadan", 1445)]
        [InlineData("2024-04-10", 1, "Shawwal", 1445)]
        [InlineData("2024-07-07", 1, "Muharram", 1446)]
        public void HijriDatesOfKnownDays(string date, int day, string month, int year)
        {
            var d = DateTime.Parse(date);
            // Each known day is the first of its month, so a conversion one day off fails on Day.
            Assert.Equal(day, HijriCalender.Day(d));
            Assert.Equal(month, HijriCalender.MonthName(d));
            Assert.Equal(year, HijriCalender.Year(d));
        }

        [Theory]
        [InlineData("07700 900123", true)]
        [InlineData("+447700900123", true)]
        [InlineData("071234", true)]
        [InlineData("7700900123", false)]
        [InlineData("0770-900", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void PhoneNumberCheck(string number, bool valid)
        {
            // Accepted are a leading 0 with a space, the +44 form and a short 0-number; refused
            // are a number without a leading 0, one with a hyphen, an empty string and null.
            Assert.Equal(valid, StringToPhoneConverter.IsValid(number));
        }
    }
}
