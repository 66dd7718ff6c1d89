/*
 * Builds one Sunday-to-Saturday week around any date in it and offers two views of those seven
 * dates: Days, the DayViewModel objects carrying hourly events for the week strip, and seven named
 * WeekDayViewModel cells for the month grid. The two sets are separate objects made for the same
 * dates. Contains and Get both look a date up among the named cells by date part and return null
 * when it is outside the week.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenveNia.Controls
{
    public class WeekViewModel : NNViewModel.ViewModel
    {
        #region Constructor

        public WeekViewModel(DateTime startDate)
        {
            SetDate(startDate);
        }

        protected override void OnIdle(object sender, EventArgs e)
        {

        }

        #endregion

        #region Method

        public WeekDayViewModel Get(DateTime date)
        {
            return Contains(date);
        }

        public WeekDayViewModel Contains(DateTime date)
        {
            // The stored dates keep the start date's time of day, so only date parts are compared;
            // the seven dates differ, so at most one test matches.
            if (Monday.UkDate.Date == date.Date) return Monday;
            if (Tuesday.UkDate.Date == date.Date) return Tuesday;
            if (Wednessday.UkDate.Date == date.Date) return Wednessday;
            if (Thursday.UkDate.Date == date.Date) return Thursday;
            if (Friday.UkDate.Date == date.Date) return Friday;
            if (Saterday.UkDate.Date == date.Date) return Saterday;
            if (Sunday.UkDate.Date == date.Date) return Sunday;

            return null;
        }

        #endregion

        #region Helper

        void SetDate(DateTime startDate)
        {
            // DayOfWeek counts Sunday as 0 through Saturday as 6, so this steps back to the week's
            // Sunday: Wednesday 15 May 2024 gives -3 and a week starting Sunday 12 May.
            var toSunday = 0 - (int)startDate.DayOfWeek;

            // An array yields the same DayViewModel instances on every enumeration, so the objects
            // CalendarViewModel.UpdateWeek clears and puts in WeekDays are the ones this week
            // holds.
            Days = new[] {
                     new DayViewModel(startDate.AddDays(toSunday + 0)),
                     new DayViewModel(startDate.AddDays(toSunday + 1)),
                     new DayViewModel(startDate.AddDays(toSunday + 2)),
                     new DayViewModel(startDate.AddDays(toSunday + 3)),
                     new DayViewModel(startDate.AddDays(toSunday + 4)),
                     new DayViewModel(startDate.AddDays(toSunday + 5)),
                     new DayViewModel(startDate.AddDays(toSunday + 6))
                };

            var dateRange = Days.Select(x => x.Date);

            foreach (var item in dateRange)
            {
                // Seven consecutive dates hit each weekday exactly once, so every named property
                // is set and the default branch never runs.
                switch (item.DayOfWeek)
                {
                    case DayOfWeek.Sunday:
                        Sunday = new WeekDayViewModel(item);
                        break;
                    case DayOfWeek.Monday:
                        Monday = new WeekDayViewModel(item);
                        break;
                    case DayOfWeek.Tuesday:
                        Tuesday = new WeekDayViewModel(item);
                        break;
                    case DayOfWeek.Wednesday:
                        Wednessday = new WeekDayViewModel(item);
                        break;
                    case DayOfWeek.Thursday:
                        Thursday = new WeekDayViewModel(item);
                        break;
                    case DayOfWeek.Friday:
                        Friday = new WeekDayViewModel(item);
                        break;
                    case DayOfWeek.Saturday:
                        Saterday = new WeekDayViewModel(item);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        #region Property

        public IEnumerable<DayViewModel> Days { get; private set; }

        public WeekDayViewModel Sunday { get => GetValue<WeekDayViewModel>(); set => SetValue(value); }
        public WeekDayViewModel Monday { get => GetValue<WeekDayViewModel>(); set => SetValue(value); }
        public WeekDayViewModel Tuesday { get => GetValue<WeekDayViewModel>(); set => SetValue(value); }
        public WeekDayViewModel Wednessday { get => GetValue<WeekDayViewModel>(); set => SetValue(value); }
        public WeekDayViewModel Thursday { get => GetValue<WeekDayViewModel>(); set => SetValue(value); }
        public WeekDayViewModel Friday { get => GetValue<WeekDayViewModel>(); set => SetValue(value); }
        public WeekDayViewModel Saterday { get => GetValue<WeekDayViewModel>(); set => SetValue(value); }

        #endregion
    }
}
