/*
 * Shows the week's booked appointments on a calendar and opens the appointment dialog from it.
 * BookAppointmentViewModel reloads the week when the selected date changes or when a
 * BookAppointmentView message arrives. It opens a blank booking for a day picked on the calendar.
 * AppointmentViewModel wraps one stored booking as a calendar entry with display text and reopens
 * it for editing on double click.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using RenveNia.Controls;
using RalleLor.Communication.CustomerReminder;
using RalleLor.DataModel;
using CynoRel;
using NNViewModel;

namespace RalleLor.Appointment
{
    /// <summary>
    /// Empty type sent as a message; BookAppointmentViewModel reloads its appointments when it
    /// receives one.
    /// </summary>
    public class BookAppointmentView
    {
    }
    
    public class BookAppointmentViewModel : CalendarViewModel
    {
        public BookAppointmentViewModel()
        {
            UpdateCalender(DateTime.Now);

            NavigationMessenger.Register<BookAppointmentView>(this, async (n) =>
            {
                await UpdateAppointment();

            });

            // A day-change notification opens a blank booking for that date, and a confirmed
            // dialog sends the reload message.
            NavigationMessenger.Register<CalendarDayValueChangedNotification>(this, async (n) =>
            {
                var model = new AddAppointmentViewModel();
                await model.Update(n.Item.SelectedDate);

                if (await this.ShowDialogAsync(new AddAppointment(), model))
                {
                    NavigationMessenger.Send<BookAppointmentView>(new BookAppointmentView(), null);
                }
            });
        }

        protected override bool PropertyHasChanged([CallerMemberName]string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName)) return false;
            if (propertyName == nameof(SelectedDate))
            {
                // Started without awaiting, because PropertyHasChanged is synchronous.
                UpdateWeekAsync();
            }

            return true;
        }
        private async void UpdateWeekAsync()
        {
            await UpdateWeek(SelectedDate);
        }

        public async Task UpdateWeek(DateTime dateTime)
        {
            // Does nothing until the appointments table exists.
            if (DataModel.DataSource.Tables.BookAppointments == null) return;

            UpdateCalender(dateTime);

            await UpdateAppointment();
        }

        private async Task UpdateAppointment()
        {
            // Reads every booking and keeps only those in the current week.
            var items = (await DataModel.DataSource.Tables.BookAppointments.GetItems()).Where(x => IsDateInCurrentWeek(x.AppointmentDateTime));
            // The calendar is cleared right before refilling, after the read, so reloads that
            // overlap do not add duplicates.
            ResetMonth();
            foreach (var appointmentDto in items.OrderBy(x => x.AppointmentDateTime))
            {
                // Bookings are placed in time order on the day whose date matches.
                WeekDays.FirstOrDefault(d => d.CompareDate(appointmentDto.AppointmentDateTime)).AddToPanel(
                    new AppointmentViewModel(appointmentDto));
            }
        }
    }

    public class AppointmentViewModel : ViewModel, ISelectedDateItem
    {
        public BookAppointmentDto Appointment { get; private set; }

        public string Name { get; }
        public string Mobile { get; }
        public string RegNumber { get; }
        public string Comments { get; }

        public DateTime SelectedDate => Appointment.AppointmentDateTime;
        

        public AppointmentViewModel(BookAppointmentDto appointmentDto)
        {
            Appointment = appointmentDto;

            Name = appointmentDto.FirstName + " " + appointmentDto.Surname;
            Mobile = appointmentDto.Mobile;

            var vehicle = DataSource.Tables.Vehicles.GetItem(appointmentDto.VehicleRef);
            // When no vehicle record is found, the make and model parts are empty and only the
            // registration shows.
            RegNumber = "Reg " + appointmentDto.RegNumber + " - " + vehicle?.CarMake + " " + vehicle?.CarModel;
            Comments = appointmentDto.Summary;

            DoubleClickCommand = new Command(DoubleClickCommandExecute);
        }
        protected override void OnIdle(object sender, EventArgs e)
        {
        }
        public void SetEmpty()
        {
        }

        public Command DoubleClickCommand { get; }

        public async void DoubleClickCommandExecute(object param)
        {
            // Acts only when the parameter is an appointment entry. The entry first reloads its
            // own booking from the table.
            if (param is AppointmentViewModel)
            {
                Appointment = await DataModel.DataSource.Tables.BookAppointments.GetItem(Appointment);
                var model = new AddAppointmentViewModel();
                // This Update is async void, so the dialog can open before the vehicle list has
                // loaded.
                model.Update(this);

                if (ShowDialog(new AddAppointment(), model))
                {
                    NavigationMessenger.Send<BookAppointmentView>(new BookAppointmentView(), null);
                }
            }
        }
    }
}
