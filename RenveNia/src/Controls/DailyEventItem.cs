/*
 * One hour-long slot in a day's timetable, holding either a gray placeholder or event content in
 * EventObject. Its date and hour are fixed at construction; each idle pass turns its time line on
 * only when it is today's current hour, and a double click sends the slot out as a
 * CalendarDayValueChangedNotification.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace RenveNia.Controls
{
    public class DailyEventItem : NNViewModel.ViewModel, IDailyEventItem
    {
        #region Property

        public double Height { get; } = 60;

        int _time;

        #endregion

        #region Constructor

        public DailyEventItem(DateTime dateTime)
        {
            SelectedDate = dateTime;

            _time = dateTime.Hour;
            // Formats the hour with two digits, so 7 becomes "07".
            Time = $"{dateTime.Hour:00.#}";

            SetEmpty();

            DoubleClickCommand = new NNViewModel.Command(DoubleClickCommandExecute);
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            // Only slots dated today show the time line; a slot of another day, such as
            // yesterday's last hour after midnight, loses it.
            if (!SelectedDate.Date.Equals(DateTime.Now.Date)) { ShowTimeLine = false; return; }

            // Across the day only the slot whose hour equals the current hour shows the line, and
            // TimePointer holds the current minute, 0 to 59.
            ShowTimeLine = DateTime.Now.Hour == _time;
            TimePointer = DateTime.Now.Minute;
        }

        #endregion

        #region Command

        public NNViewModel.Command DoubleClickCommand { get; }
        void DoubleClickCommandExecute(object param)
        {
            NNViewModel.NavigationMessenger.Send(new CalendarDayValueChangedNotification(this), null);
        }

        #endregion

        #region Method

        public bool CompareTo(DateTime dateTime)
        {
            // Minutes and seconds are ignored: on the same day, 14:45 matches the 14:00 slot but
            // 15:00 does not.
            if (SelectedDate.Date.CompareTo(dateTime.Date) == 0
                    && SelectedDate.Hour == dateTime.Hour
                    && SelectedDate.Year == dateTime.Year)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Interface

        public void SetEmpty()
        {
            // Replaces any content, including a StackPanel built by
            // DailyEventViewModel.AddToPanel, with a fresh placeholder.
            EventObject = new TextBlock() { Text = "Empty1", Foreground = Brushes.Gray, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, VerticalAlignment = System.Windows.VerticalAlignment.Center };
        }

        #endregion

        #region Property

        public bool ShowTimeLine { get => GetValue<bool>(); set => SetValue(value); }
        public int TimePointer { get => GetValue<int>(); set => SetValue(value); }
        public object EventObject { get => GetValue<object>(); set => SetValue(value); }

        public string Time { get; }
        public DayOfWeek WeekDay => SelectedDate.DayOfWeek;
        public DateTime SelectedDate { get; }

        #endregion
    }
}
