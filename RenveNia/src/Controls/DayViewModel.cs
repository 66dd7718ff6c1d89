/*
 * Represents one day of the week strip and owns its hourly DailyEventViewModel. Both event methods
 * do nothing unless the event's date matches this day, so a caller can offer one event to every
 * day and only the matching one takes it.
 */
using System;

namespace RenveNia.Controls
{
    public class DayViewModel : NNViewModel.ViewModel
    {
        #region Constructor

        public DayViewModel(DateTime day)
        {
            Date = day;

            DailyEvent = new DailyEventViewModel(day);
        }

        protected override void OnIdle(object sender, EventArgs e)
        {

        }

        #endregion

        #region Method

        public void UpdateDailyEvent<T>(T dailyEvent) where T : ISelectedDateItem
        {
            if (this.CompareDate(dailyEvent.SelectedDate))
            {
                DailyEvent.UpdateTimeEvent(dailyEvent);
            }
        }

        public void AddToPanel<T>(T dailyEvent) where T : ISelectedDateItem
        {
            if (this.CompareDate(dailyEvent.SelectedDate))
            {
                DailyEvent.AddToPanel(dailyEvent);
            }
        }

        public bool CompareDate(DateTime dateTime)
        {
            // Compares the calendar date only, so any time on the same date matches.
            if (dateTime.Day == Date.Day && dateTime.Month == Date.Month && dateTime.Year == Date.Year)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Property

        public DateTime Date { get; }
        public DailyEventViewModel DailyEvent { get => GetValue<DailyEventViewModel>(); set => SetValue(value); }

        #endregion
    }
}
