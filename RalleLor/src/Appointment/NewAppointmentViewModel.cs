/*
 * Lists stored bookings from a week before today to thirty days after, and opens the appointment
 * dialog to add or edit one. On load, and after each confirmed dialog, it rereads the bookings
 * table, sorts by date and time, and refills Appintments with the bookings inside that range. A
 * confirmed dialog also sends a BookAppointmentView message so the week calendar reloads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using RenveNia;
using RenveNia.Controls;
using RalleLor.Communication.CustomerReminder;
using RalleLor.DataModel;
using NNViewModel;

namespace RalleLor.Appointment
{
    public class NewAppointmentViewModel : ElementViewModel
    {
        private IEnumerable<BookAppointmentDto> _appointmentDtos;

        public IList<BookAppointmentDto> Appintments { get; } = new ObservableCollection<BookAppointmentDto>();

        public NewAppointmentViewModel()
        {
            // The range is fixed when the model is built; created on day D, it runs from day D-7
            // through the end of day D+30.
            SelectedDate = DateTime.Now;
            SelectedDateLess = SelectedDate.AddDays(-7);
            SelectedDatePlus = SelectedDate.AddDays(30);

            AddCommand = new Command(AddCommandExecute);
            AppintmentCommand = new Command(AppintmentCommandExecute);
        }

        protected override async void Loaded(object sender, RoutedEventArgs e)
        {
            await ShowAppointList();
        }

        #region Commands

        public Command AddCommand { get; }

        private async void AddCommandExecute(object param)
        {
            var model = new AddAppointmentViewModel();
            // Opens a blank booking; only a true result from ShowDialog triggers the reload.
            if (ShowDialog(new AddAppointment(), model))
            {
                await ShowAppointList();

                //incase a new appointment was made while this screen is open
                NavigationMessenger.Send<BookAppointmentView>(new BookAppointmentView(), null);
            }
        }

        public Command AppintmentCommand { get; }

        private async void AppintmentCommandExecute(object param)
        {
            // Only a booking record as the parameter opens the dialog, preloaded with that record.
            if (param is BookAppointmentDto bookAppointmentDto)
            {
                var model = new AddAppointmentViewModel();
                await model.Update(bookAppointmentDto);
                if (ShowDialog(new AddAppointment(), model))
                {
                    await ShowAppointList();
                    NavigationMessenger.Send<BookAppointmentView>(new BookAppointmentView(), null);
                }
            }
        }

        #endregion Commands

        /// <summary>
        /// True for a date from SelectedDateLess's day to the end of SelectedDatePlus's day, also
        /// across a year end.
        /// </summary>
        private bool IsDateInCurrentMonth(DateTime dateTime)
        {
            return dateTime >= SelectedDateLess.Date && dateTime < SelectedDatePlus.Date.AddDays(1);
        }


        private async Task ShowAppointList()
        {
            var items = await DataModel.DataSource.Tables.BookAppointments.GetItems();

            _appointmentDtos = items.OrderBy(x => x.AppointmentDateTime );

            // Cleared before refilling, so each reload replaces the whole list.
            Appintments.Clear();
            foreach (var appointmentDto in _appointmentDtos)
            {
                if (IsDateInCurrentMonth(appointmentDto.AppointmentDateTime))
                {
                    Appintments.Add(appointmentDto);
                }
            }
        }

        public DateTime SelectedDate
        {
            get { return GetValue<DateTime>(); }
            set { SetValue(value); }
        }

        public DateTime SelectedDatePlus
        {
            get { return GetValue<DateTime>(); }
            set { SetValue(value); }
        }

        public DateTime SelectedDateLess
        {
            get { return GetValue<DateTime>(); }
            set { SetValue(value); }
        }
    }


    
}
