/*
 * Marks staff bookings on a calendar grid. Each time the calendar is redrawn for a date, it reads
 * every stored booking. Each weekday in a booking's range that the grid shows and that is not a
 * bank holiday gets a green label with the booker's name. A counter drops the results of an update
 * that a later update has overtaken.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RenveNia.Controls;
using RalleLor.DataModel;

namespace RalleLor.Staff.Holiday
{
    public class HolidayViewModel : CalendarViewModel
    {
        /// <summary>
        /// Counts calls to UpdateCalender; each call keeps its own number and marks the grid only
        /// if it is still the latest when the bookings arrive.
        /// </summary>
        private int _update;

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            base.Loaded(sender, e);
        }
        public override async void UpdateCalender(DateTime dateTime)
        {
            int update = ++_update;
            base.UpdateCalender(dateTime);
            // Every booking is read, whatever its year, so leave on the grid's days from the
            // month before or after shows too; days outside the grid are skipped below. Only the
            // last of overlapping updates marks the grid.
            var holidays = await DataSource.Tables.BookedHolidays.GetItems();
            if (update != _update) return;
            foreach(var holiday in holidays)
            {
                for (DateTime date = holiday.StartDate; date <= holiday.EndDate; date = date.AddDays(1))
                {
                    var day = GetItem(date);
                    if (day == null) continue;
                    if (day.IsWeekEnd) continue;
                    if (day.IsUkBankHoliday) continue;

                    // A panel already on the day is reused, so several bookings on one day stack
                    // up; any other content is replaced by a new panel.
                    if (day.Content is StackPanel panel)
                    {
                        ShowBooking(panel, day, holiday.Name);
                    }
                    else
                    {
                        ShowBooking(new StackPanel(), day, holiday.Name);
                    }
                }
            }
            
        }

        /// <summary>
        /// Appends a green name block to panel and makes panel the day's content. For a
        /// bank-holiday day whose content is a Label, the label's text is first copied into a blue
        /// block, since replacing Content would otherwise lose it.
        /// </summary>
        private void ShowBooking(StackPanel panel, WeekDayViewModel value, string text)
        {
            if(value.IsUkBankHoliday)
            {
                if (value.Content is Label label)
                {
                    panel.Children.Add(new TextBlock
                    {
                        Text = label.Content.ToString(),
                        Foreground = Brushes.Black,
                        Background = Brushes.LightSkyBlue,
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = HorizontalAlignment.Stretch
                    });
                }
            }
            panel.Children.Add(new TextBlock
            {
                Text = text,
                Foreground = Brushes.Black,
                Background = Brushes.LightGreen,
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Stretch
            });

            // Setting Content replaces whatever the day held before, so earlier content survives
            // only if it was this same panel.
            value.Content = panel;
        }

    }
}
