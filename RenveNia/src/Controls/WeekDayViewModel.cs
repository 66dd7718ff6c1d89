/*
 * Builds the month-grid cell for one date: its Hijri date text, whether it is a UK bank holiday,
 * and a Label shown as Content. All of these are computed once in the constructor, so assigning
 * UkDate later does not change them; only BorderColor is refreshed, on each idle pass, to mark
 * today.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

using NNViewModel.IslamicCalender;
using NNViewModel;

namespace RenveNia.Controls
{
    public class WeekDayViewModel : ViewModel
    {
        #region Constructor

        public WeekDayViewModel(DateTime dateTime)
        {
            UkDate = dateTime;

            IslamicDate = $"{HijriCalender.Day(UkDate)} {HijriCalender.MonthName(UkDate)} {HijriCalender.Year(UkDate)}";

            DoubleClickCommand = new Command(DoubleClickCommandExecute);
            IsUkBankHoliday = UKBankHoliday.IsBankHoliday(UkDate);

            // When no named entry matches the date, FirstOrDefault returns a default pair whose
            // Value is null and the text falls back to "Bank Holiday"; the name shows only when
            // IsUkBankHoliday is true, and a holiday on a weekend still gets the weekend's dark
            // gray background.
            var bankHoliday = UKBankHoliday.BankHolidayNames(UkDate.Year).FirstOrDefault(x => x.Key.Date.Equals(UkDate.Date)).Value ?? "Bank Holiday";

            // Adding UI to the view.
            Content = new Label
            {
                // Setting content.
                Content = IsUkBankHoliday ? bankHoliday : "Empty",
                // Changing foreground color.
                Foreground = IsUkBankHoliday ? Brushes.Black : Brushes.Gray,

                /*
                 * Changing background color.
                 * This is for week end color change.
                 */
                Background = IsWeekEnd ? Brushes.DarkGray : (IsUkBankHoliday ? Brushes.LightSkyBlue : Brushes.Transparent),

                // Setting vertical alignment.
                VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                // Setting horizontal alignment.
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,

                VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch
            };
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            // Compares dates only, so the border stays for all of today and clears on the first
            // idle pass after midnight.
            BorderColor = DateTime.Now.Date == UkDate.Date ? Brushes.DarkBlue : Brushes.Transparent;
        }

        #endregion

        #region Command

        public Command DoubleClickCommand { get; }
        public void DoubleClickCommandExecute(object param)
        {

        }

        #endregion

        #region Property

        public DateTime UkDate { get; set; }
        public string IslamicDate { get; set; }

        public bool IsUkBankHoliday { get; }
        public bool IsWeekEnd => UkDate.DayOfWeek == DayOfWeek.Saturday || UkDate.DayOfWeek == DayOfWeek.Sunday;

        public object Content { get => GetValue<object>(); set => SetValue(value); }
        public object BorderColor { get => GetValue<object>(); set => SetValue(value); }

        #endregion
    }
}
