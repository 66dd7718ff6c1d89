/*
 * Top-level view model that owns the calendar and pushes its own SelectedDate into it: when the
 * base class reports a SelectedDate change, the calendar is rebuilt around that date through
 * UpdateCalender.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace RenveNia
{
    public class MainViewModel : NNViewModel.ElementViewModel
    {
        #region Constructor

        public MainViewModel()
        {
            CalenderContext = new Controls.CalendarViewModel();
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            SelectedDate = DateTime.Now;
            CalenderContext.SelectedTabIndex = 0;
        }

        #endregion

        #region IViewModel

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            // Returns false without forwarding when the base reports no change, so only a real
            // change of SelectedDate rebuilds the calendar.
            if (!base.PropertyHasChanged(propertyName)) return false;

            if (propertyName == nameof(SelectedDate))
            {
                CalenderContext.UpdateCalender(SelectedDate);
            }
            return true;
        } 

        #endregion

        #region Property

        public Controls.CalendarViewModel CalenderContext { get => GetValue<Controls.CalendarViewModel>(); set => SetValue(value); }

        public DateTime SelectedDate { get => GetValue<DateTime>(); set => SetValue(value); }

        #endregion
    }
}
