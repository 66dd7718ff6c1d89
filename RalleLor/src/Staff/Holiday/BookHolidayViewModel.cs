/*
 * Backs a holiday-booking dialog for one staff profile. On load it fills BookedHolidays with this
 * year's bank holidays and then the profile's bookings for the year. Each addition goes to the
 * top, and each item carries a balance of holidays left. The add command counts the weekdays in
 * the chosen range, less any bank holidays. It subtracts them from the lowest balance in the list,
 * shows the new booking at the top and stores it. The profile must come through the constructor
 * before Loaded or the add command runs, because both read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleLor.DataModel;
using NNViewModel;

namespace RalleLor.Staff.Holiday
{
    /// <summary>
    /// Loaded uses this type for the bank-holiday rows of the list; it holds data only, with no
    /// behaviour of its own.
    /// </summary>
    public class BookedHolidayItem : IBookedHoliday
    {
        [System.ComponentModel.DisplayName("Booked Holiday Ref")]
        public string BookedHolidayRef { get; set; }

        [System.ComponentModel.DisplayName("Staff Profile Ref")]
        public string StaffProfileRef { get; set; } = string.Empty;

        [System.ComponentModel.DisplayName("Staff Profile Ref")]
        public string Name { get; set; } = string.Empty;

        [System.ComponentModel.DisplayName("Start Date")]
        public DateTime StartDate { get; set; }

        [System.ComponentModel.DisplayName("End Date")]
        public DateTime EndDate { get; set; }

        [System.ComponentModel.DisplayName("Comment")]
        public string Comment { get; set; }

        [System.ComponentModel.DisplayName("Remaining Holidys")]
        public int RemainingHolidays { get; set; }

    }

    public class BookHolidayViewModel : ElementViewModel
    {
        #region Fields
        /// <summary>
        /// Set only by the profile constructor; the parameterless constructor leaves it null.
        /// </summary>
        private StaffProfileDto _profile;
        /// <summary>
        /// Filled by Loaded for the current year and read again by AddCommandExecute, so Loaded
        /// must run before a booking is added.
        /// </summary>
        private IList<DateTime> _bankHolidays;
        /// <summary>
        /// Index 0 is the newest entry, because every addition uses Insert(0, ...).
        /// </summary>
        public IList<IBookedHoliday> BookedHolidays { get; } = new System.Collections.ObjectModel.ObservableCollection<IBookedHoliday>();
        #endregion

        public BookHolidayViewModel() : base()
        {
            StartDate = DateTime.Now.Date;
            EndDate = DateTime.Now.Date;
            Comment = "Holiday";
            AddCommand = new Command(AddCommandExecute, AddCommandCanExecute);
        }

        public BookHolidayViewModel(StaffProfileDto profile) : this()
        {
            _profile = profile;
        }

        /// <summary>
        /// Re-checks the add command on each idle tick, so its enabled state follows edits to the
        /// two dates.
        /// </summary>
        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            AddCommand.RaiseCanExecute();
        }
        protected override async void Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            _bankHolidays = UKBankHoliday.BankHolidays(DateTime.Now.Year);
            var bankHolidayNames = UKBankHoliday.BankHolidayNames(DateTime.Now.Year);
            // The bookings are awaited before the list is cleared, so the old rows stay visible
            // while they load.
            var holidays = await DataSource.Tables.BookedHolidays.GetItems();
            BookedHolidays.Clear();
            foreach (var day in _bankHolidays)
            {
                // Count grows by one per insert, so with Holidays = 28 the first bank holiday
                // shows 28 - 0 - 1 = 27, the second 26, and so on.
                BookedHolidays.Insert(0, new BookedHolidayItem()
                {
                    StartDate = day.Date,
                    EndDate = day.Date,
                    Comment = bankHolidayNames[day.Date],
                    RemainingHolidays = _profile.Holidays - BookedHolidays.Count - 1
                });
            }
            // This year's bookings of the profile follow, so the balance carries on from them.
            foreach (var holiday in holidays.Where(h => h.StaffProfileRef == _profile.StaffProfileRef && h.StartDate.Year == DateTime.Now.Year).OrderBy(h => h.StartDate))
            {
                // Ordered by start date and inserted at the top, so the latest booking ends up
                // first.
                BookedHolidays.Insert(0, holiday);
            }
        }

        #region AddCommand 
        public Command AddCommand { get; }

        /// <summary>
        /// Allows a one-day booking where start equals end; an end before the start disables the
        /// command.
        /// </summary>
        private bool AddCommandCanExecute()
        {
            return DateTime.Compare(EndDate, StartDate) >= 0;
        }
        private async void AddCommandExecute()
        {
            // GetWorkingDays skips the start day, so the +1 adds it back when it is a weekday.
            // Monday to Friday gives 4 + 1 = 5 days, less any bank holidays in the range.
            var bankHolidayCount = _bankHolidays.Where(x => x.Ticks >= StartDate.Ticks && x.Ticks <= EndDate.Ticks).Count();
            var workingDays = GetWorkingDays(StartDate, EndDate);
            // The lowest balance in the list is taken as the current one; Min needs at least one
            // item in the list.
            var remainingHolidays = BookedHolidays.Min(x => x.RemainingHolidays);
            // Saturday to the next Friday: GetWorkingDays counts Monday to Friday as 5, and the
            // Saturday start adds 0, so 5 days.
            int days = workingDays + (StartDate.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday ? 0 : 1) - bankHolidayCount;

            var holiday = new BookedHolidayDto()
            {
                StaffProfileRef = _profile.StaffProfileRef,
                Name = _profile.ToString(),
                StartDate = StartDate,
                EndDate = EndDate,
                Comment = Comment,
                RemainingHolidays = remainingHolidays - days

            };
            // Shown before the save completes, so the row appears even while AddNew is still
            // running.
            BookedHolidays.Insert(0, holiday);
            await DataSource.Tables.BookedHolidays.AddNew(holiday);
        }

        #endregion
        /// <summary>
        /// Counts weekdays from the day after from up to to, and truncates any part day. Friday to
        /// Monday gives 3 days (Sat, Sun, Mon), so 1. Equal dates give 0; to before from makes
        /// Range throw, which AddCommandCanExecute rules out.
        /// </summary>
        public int GetWorkingDays(DateTime from, DateTime to)
        {
            var totalDays = (int)(to - from).TotalDays;
            return Enumerable.Range(1, totalDays).Select(x => from.AddDays(x)).Count(x => x.DayOfWeek != DayOfWeek.Saturday && x.DayOfWeek != DayOfWeek.Sunday);
        }



        /// <summary>
        /// Starts as today, like EndDate; AddCommandCanExecute needs EndDate on or after it.
        /// </summary>
        public DateTime StartDate
        {
            get { return GetValue<DateTime>(); }
            set { SetValue<DateTime>(value); }
        }

        public DateTime EndDate
        {
            get { return GetValue<DateTime>(); }
            set { SetValue<DateTime>(value); }
        }


        public string Comment
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

    }
}
