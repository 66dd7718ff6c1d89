using System;
using System.Globalization;

namespace NNViewModel.IslamicCalender
{
    /// <summary>
    /// Hijri day, month name and year of a Gregorian date, by the Umm al-Qura calendar within its
    /// range (1900 to 2077) and by the tabular Hijri calendar outside it.
    /// </summary>
    public static class HijriCalender
    {
        static readonly Calendar _umAlQura = new UmAlQuraCalendar();
        static readonly Calendar _hijri = new HijriCalendar();

        static readonly string[] _monthNames =
        {
            "Muharram", "Safar", "Rabi al-Awwal", "Rabi al-Thani", "Jumada al-Awwal", "Jumada al-Thani",
            "Rajab", "Shaban", "Ramadan", "Shawwal", "Dhu al-Qadah", "Dhu al-Hijjah"
        };

        static Calendar For(DateTime date)
        {
            return date >= _umAlQura.MinSupportedDateTime && date <= _umAlQura.MaxSupportedDateTime ? _umAlQura : _hijri;
        }

        public static int Day(DateTime date) => For(date).GetDayOfMonth(date);

        public static string MonthName(DateTime date) => _monthNames[For(date).GetMonth(date) - 1];

        public static int Year(DateTime date) => For(date).GetYear(date);
    }
}
