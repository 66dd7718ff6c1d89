/*
 * Keeps a month grid of six consecutive Sunday-to-Saturday weeks and a week strip of the seven
 * days that hold SelectedDate. Every command goes through UpdateCalender, which sets the date and
 * rebuilds MonthWeeks from scratch before UpdateWeek refills WeekDays from it. Until Loaded or a
 * first UpdateCalender call, both collections are empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace RenveNia.Controls
{
    public class CalendarViewModel : NNViewModel.ElementViewModel
    {
        #region Property

        public IList<WeekViewModel> MonthWeeks { get; } = new ObservableCollection<WeekViewModel>();
        public IList<DayViewModel> WeekDays { get; } = new ObservableCollection<DayViewModel>();

        #endregion

        #region Constructor Destructor

        public CalendarViewModel()
        {
            SelectedDate = DateTime.Now;

            PreviousMonthCommand = new NNViewModel.Command(PreviousMonthCommandExecute);
            NextMonthCommand = new NNViewModel.Command(NextMonthCommandExecute);
            TodayCommand = new NNViewModel.Command(TodayCommandExecute);

            LastWeekCommand = new NNViewModel.Command(LastWeekCommandExecute);
            NextWeekCommand = new NNViewModel.Command(NextWeekCommandExecute);
        }

        protected override void Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Resets the selection to the current moment, replacing any date set earlier, and
            // builds the grid.
            UpdateCalender(DateTime.Now);
        }

        protected override void OnIdle(object sender, EventArgs e)
        {

        }

        #endregion

        #region IViewModel

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName)) return false;

            return true;
        }

        #endregion

        #region Command

        public NNViewModel.Command PreviousMonthCommand { get; }
        protected virtual void PreviousMonthCommandExecute()
        {
            // AddMonths clamps to the last valid day, so 31 March 2024 goes to 29 February 2024.
            UpdateCalender(SelectedDate.AddMonths(-1));
        }
        public NNViewModel.Command NextMonthCommand { get; }
        protected virtual void NextMonthCommandExecute()
        {
            UpdateCalender(SelectedDate.AddMonths(1));
        }
        public NNViewModel.Command TodayCommand { get; }
        protected virtual void TodayCommandExecute()
        {
            UpdateCalender(DateTime.Now);
        }
        public NNViewModel.Command LastWeekCommand { get; }
        protected virtual void LastWeekCommandExecute()
        {
            UpdateCalender(SelectedDate.AddDays(-7));
        }
        public NNViewModel.Command NextWeekCommand { get; }
        protected virtual void NextWeekCommandExecute()
        {
            UpdateCalender(SelectedDate.AddDays(+7));
        }

        #endregion

        #region Method

        public virtual void UpdateCalender(DateTime dateTime)
        {
            // The setter skips an identical date, but ResetMonth still runs, so passing the
            // current date still rebuilds every week and day object.
            SelectedDate = dateTime;
            ResetMonth();
        }
        protected void ResetMonth()
        {
            MonthWeeks.Clear();

            // The first week starts on the Sunday on or before the 1st; for March 2024, where 1
            // March is a Friday, that is 25 February.
            var startDate = new DateTime(SelectedDate.Year, SelectedDate.Month, 1);

            MonthWeeks.Add(new WeekViewModel(startDate));
            // Each seed lies 1 to 6 days after the previous Saturday, so it falls in the following
            // week and WeekViewModel moves it back to that week's Sunday; in March 2024 the third
            // seed, 11 March, becomes 10 March.
            MonthWeeks.Add(new WeekViewModel(MonthWeeks.Last().Saterday.UkDate.AddDays(1)));
            MonthWeeks.Add(new WeekViewModel(MonthWeeks.Last().Saterday.UkDate.AddDays(2)));
            MonthWeeks.Add(new WeekViewModel(MonthWeeks.Last().Saterday.UkDate.AddDays(3)));
            MonthWeeks.Add(new WeekViewModel(MonthWeeks.Last().Saterday.UkDate.AddDays(4)));
            MonthWeeks.Add(new WeekViewModel(MonthWeeks.Last().Saterday.UkDate.AddDays(5)));

            UpdateWeek();
        }

        public void UpdateWeek()
        {

            WeekDays.Clear();

            foreach (var week in MonthWeeks)
            {
                // Six weeks cover 42 days and the 1st sits at most 6 days into the first week, so
                // the selected date lies in exactly one week and WeekDays ends with that week's
                // seven days, Sunday first.
                if (week.Days.Any(x => x.Date.Day.Equals(SelectedDate.Day)
                    && x.Date.Month.Equals(SelectedDate.Month)
                    && x.Date.Year.Equals(SelectedDate.Year)))
                {
                    foreach (var day in week.Days)
                    {
                        // Clearing returns every hourly slot of the day to its empty placeholder,
                        // dropping events added before.
                        day.DailyEvent.Clear();
                        WeekDays.Add(day);
                    }
                }
            }
        }

        protected bool IsDateInCurrentWeek(DateTime dateTime)
        {
            // Throws when WeekDays is empty. The range runs from Sunday 00:00 to the end of
            // Saturday, so its last hourly slot covers 23:00 to midnight.
            return dateTime.Ticks >= WeekDays.First().Date.Ticks
                    && dateTime.Ticks < WeekDays.Last().Date.AddDays(1).Ticks;
        }

        public WeekDayViewModel GetItem(DateTime date)
        {
            // Returns null when the date falls outside the six shown weeks or the grid has not
            // been built yet.
            return MonthWeeks.FirstOrDefault(x => x.Contains(date) != null)?.Get(date);
        }

        #endregion

        #region Property

        public DateTime SelectedDate
        {
            get => GetValue<DateTime>();
            set
            {
                // DateTime comparison uses ticks only and ignores Kind.
                if (value.CompareTo(SelectedDate) == 0) return;
                SetValue(value);
            }
        }
        public TabItem SelectedTabItem { get => GetValue<TabItem>(); set => SetValue(value); }
        public int SelectedTabIndex { get => GetValue<int>(); set => SetValue(value); }

        #endregion
    }
}
