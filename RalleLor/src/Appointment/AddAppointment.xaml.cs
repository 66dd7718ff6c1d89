/*
 * Drives a dialog that creates, edits and removes one booked appointment, and opens a worksheet
 * for it. AddAppointmentViewModel holds the booking twice: as bindable properties the form edits,
 * and as the stored BookAppointmentDto they were loaded from. Update copies a DTO into the
 * properties, and CreateAppointment copies them back and saves through the BookAppointments table.
 * Choosing a customer reloads that customer's vehicles through SetVehicle, which also writes the
 * chosen vehicle into the DTO. On each idle tick the model compares the properties with the DTO to
 * set the dirty flag and re-evaluates the create and worksheet commands. BookAppointmentItem is a
 * flat row of the same fields with display labels.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

using RalleLor.Custormer;
using RalleLor.DataModel;
using RalleLor.WorkDetail.WorkSheet;

using NNViewModel;

using TimeHelper = JaldeDor.TimeHelper;

namespace RalleLor.Appointment
{
    /// <summary>
    /// Interaction logic for AddAppointment.xaml
    /// </summary>
    public partial class AddAppointment : Window
    {
        public AddAppointment()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Edit model for one appointment. Update must have set _bookAppointmentDto before the create,
    /// remove or worksheet commands run, because they read and write it directly.
    /// </summary>
    public class AddAppointmentViewModel : ElementViewModel, IBookAppointment
    {
        /// <summary>
        /// The stored booking being edited. Only Update(BookAppointmentDto) replaces it;
        /// CreateAppointment, SetVehicle and Update(string) change its fields in place.
        /// </summary>
        private BookAppointmentDto _bookAppointmentDto;

        public AddAppointmentViewModel()
        {
            // Starts at the current moment; Loaded or Update replaces it with the booking's date.
            AppointmentDateTime = DateTime.Now;
            RemoveCommand = new Command(RemoveCommandExecute);
            // Create and Worksheet have can-execute tests, which OnIdle re-evaluates.
            CreateCommand = new Command(CreateCommandExecute, CreateCommandCanExecute);
            SearchCustomerCommand = new Command(SearchCustomerCommandExecute);
            WorksheetCommand = new Command(WorksheetCommandExecute, WorksheetCommandCanExecute);
        }

        #region Overide

        /// <summary>
        /// Runs side effects only after the base reports a real change; otherwise returns false and
        /// does nothing more.
        /// </summary>
        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName)) return false;
            switch (propertyName)
            {
                case "CustomerRef":
                    // A non-empty customer ref marks the booking as having a customer, which makes
                    // SearchCustomerCommand open that customer's details directly.
                    IsAppointmentBooked = !string.IsNullOrEmpty(CustomerRef);
                    break;
                case "VehicleItem":
                    // Picking a vehicle copies its registration and ref; clearing the pick sets
                    // both to empty strings rather than null.
                    RegNumber = VehicleItem?.RegNumber ?? string.Empty;
                    VehicleRef = VehicleItem?.VehicleRef ?? string.Empty;
                    break;
                case "AppointmentDateTime":
                    break;
                case "TimeOfDay":
                    break;
            }

            return true;
        }

        /// <summary>
        /// If nothing was passed in through Update before the window loaded, starts a blank
        /// booking; otherwise reapplies the stored date and time to AppointmentDateTime.
        /// </summary>
        protected override async void Loaded(object sender, RoutedEventArgs e)
        {
            if (_bookAppointmentDto == null)
            {
                // Midnight of today, so opened at 14:35 the blank booking has AppointmentDateTime
                // at 00:00 and TimeOfDay zero.
                var booked = new BookAppointmentDto()
                {
                    AppointmentDateTime = new DateTime(DateTime.Now.Year,
                        DateTime.Now.Month,
                        DateTime.Now.Day)
                };
                await Update(booked);
            }
            else
            {
                AppointmentDateTime = _bookAppointmentDto.AppointmentDateTime;
            }
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);

            // Recomputed on every idle tick from HasChanged rather than on each property change.
            IsDirty = HasChanged();
            // Remove is offered only when the stored booking has a non-empty AppointmentRef.
            ShowRemoveAppointment = !string.IsNullOrEmpty(_bookAppointmentDto?.AppointmentRef);

            WorksheetCommand.RaiseCanExecute();
            CreateCommand.RaiseCanExecute();
        }

        public override void CloseExecute(object parameter)
        {
            // DataApplied is set on every close path of this model, including plain close and
            // remove.
            DataApplied = true;
            base.CloseExecute(parameter);
        }

        protected override async void ApplyExecute(object parameter)
        {
            // Saves before the base apply step runs. The method is async void, so a failure in the
            // save does not reach the caller.
            await CreateAppointment();
            base.ApplyExecute(parameter);
        }

        #endregion CommandBar

        #region Commands

        #region CreateCommand

        public Command CreateCommand { get; }

        private bool CreateCommandCanExecute(object param)
        {
            // Both a customer and a vehicle ref are needed; an empty string on either disables the
            // command.
            return !(string.IsNullOrEmpty(CustomerRef) || string.IsNullOrEmpty(VehicleRef));
        }

        private async void CreateCommandExecute(object param)
        {
            // Copies the form into the stored booking and saves it, then asks the week calendar to
            // reload.
            await CreateAppointment();
            
            //incase a new appointment was made while this screen was open
            NavigationMessenger.Send<BookAppointmentView>(new BookAppointmentView(),null);
        }
        #endregion CreateCommand


        #region RemoveCommand

        public Command RemoveCommand { get; }

        private void RemoveCommandExecute(object param)
        {
            // The question is owned by the main window. Answering No leaves everything unchanged.
            if (MessageBox.Show(Application.Current.MainWindow, 
                                "Do you want to remove Appointment", 
                                "Appointments",
                                MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.No) return;            
            
            // Deletes the stored DTO and closes, with DataApplied set as on the other close paths.
            DataModel.DataSource.Tables.BookAppointments.DeleteItem(_bookAppointmentDto);
            DataApplied = true;
            Close();
        }
        #endregion RemoveCommand


        #region SearchCustomerCommand

        public Command SearchCustomerCommand { get; }

        /// <summary>
        /// Chooses the customer in one of two ways. With a customer already set, the customer
        /// detail dialog opens for that customer. Otherwise a selection dialog opens first, and if
        /// it is confirmed, the detail dialog follows for the chosen customer. The vehicle picked
        /// in the detail dialog becomes the booking's vehicle, and Update(string) then reloads the
        /// customer fields and vehicle list.
        /// </summary>
        private async void SearchCustomerCommandExecute(object param)
        {
            var custumerRef = CustomerRef;
            CustomerVehicleItem selectedVehicle = null;

            if (IsAppointmentBooked && !string.IsNullOrEmpty(custumerRef))
            {
                var customerModel = new CustomerDetailViewModel(custumerRef);

                await this.ShowDialogAsync(new CustomerDetailView(), customerModel);            
                selectedVehicle = customerModel.Vehicles.Vehicle;
            }
            else
            {
                var model = new SelectCustormerViewModel();
                if (await this.ShowDialogAsync(new SelectCustormerView(), model))
                {
                    custumerRef = model.Customer.CustomerRef;

                    var customerModel = new CustomerDetailViewModel(custumerRef);

                    await this.ShowDialogAsync(new CustomerDetailView(), customerModel);
                    selectedVehicle = customerModel.Vehicles.Vehicle;
                }
            }

            //Not cancelled
            if (string.IsNullOrEmpty(custumerRef)) return;

            // If no vehicle was picked, VehicleRef becomes empty, so SetVehicle falls back to the
            // customer's first vehicle.
            VehicleRef = selectedVehicle?.Vehicle?.VehicleRef ?? string.Empty;

            await Update(custumerRef);
        }


        #endregion SearchCustomerCommand


        #region WorksheetCommand

        public Command WorksheetCommand { get; }

        private bool WorksheetCommandCanExecute(object param)
        {
            // Same rule as creating: both customer and vehicle must be set.
            return !string.IsNullOrEmpty(CustomerRef) &&
                   !string.IsNullOrEmpty(VehicleRef);
        }

        /// <summary>
        /// A new booking, or a change of vehicle, is saved first, so the worksheet opens on the
        /// stored booking. Other unsaved edits are not written before the worksheet opens.
        /// </summary>
        private async void WorksheetCommandExecute(object param)
        {
            // The booking counts as new when AppointmentRef is empty. The vehicle test compares
            // the stored VehicleRef with the list selection, not with the VehicleRef property.
            if (string.IsNullOrEmpty(_bookAppointmentDto.AppointmentRef) || !_bookAppointmentDto.VehicleRef.Equals(VehicleItem.VehicleRef))
            {
                await CreateAppointment();
            }
            // The worksheet model receives the DTO instance that this screen holds.
            var model = new WorksheetViewModel(_bookAppointmentDto);
            await this.ShowDialogAsync(new WorksheetView(), model);

            // With an empty WorkNumber after the dialog, nothing further happens.
            if (string.IsNullOrEmpty(model.WorkNumber)) return;

            // A paid invoice closes this screen. Otherwise the booking for that work number is
            // loaded, or built from the worksheet and saved when none exists, and then shown here.
            if (model.InvoicePaid)
            {
                Close();
            }
            else
            {
                var bookedAppointment = DataModel.DataSource.Tables.BookAppointments.GetAppointment(model.WorkNumber);
                if (bookedAppointment == null)
                {
                    bookedAppointment = model.GetBookAppointment();
                    // The ID returned by SetItem is written back before the record is shown.
                    bookedAppointment.ID = await DataModel.DataSource.Tables.BookAppointments.SetItem(bookedAppointment);
                }

                await Update(bookedAppointment);
            }
        }
        #endregion WorksheetCommand

        #endregion Commands

        /// <summary>
        /// Reports unsaved edits by comparing each property with the stored DTO. Returns false when
        /// no DTO is loaded, when the hour is before 8 or after 16, or when customer or
        /// registration is empty. Hours 8 to 16 are accepted, so 16:45 passes but 17:00 does not.
        /// Any difference in a ref or a detail field returns true.
        /// </summary>
        public bool HasChanged()
        {
            if (_bookAppointmentDto == null) return false;

            if (TimeOfDay.Hours < 8 ||
                TimeOfDay.Hours > 16 ||
                string.IsNullOrEmpty(CustomerRef) ||
                string.IsNullOrEmpty(RegNumber))
                return false;

            // Refs are checked first. The date is then compared by day, and the time against
            // TimeOfDay, because the form edits them separately.
            if (_bookAppointmentDto.AppointmentRef.Equals(AppointmentRef) &&
                _bookAppointmentDto.CustomerRef.Equals(CustomerRef) &&
                _bookAppointmentDto.VehicleRef.Equals(VehicleRef))
            {
                if(_bookAppointmentDto.WorkNumber.Equals(WorkNumber) &&
                   _bookAppointmentDto.AppointmentDateTime.Date.Equals(AppointmentDateTime.Date) &&
                   _bookAppointmentDto.AppointmentDateTime.TimeOfDay.Equals(TimeOfDay) &&
                   _bookAppointmentDto.FirstName.Equals(FirstName) && 
                   _bookAppointmentDto.Surname.Equals(Surname) &&
                   _bookAppointmentDto.Postcode.Equals(Postcode) &&
                   _bookAppointmentDto.Mobile.Equals(Mobile) &&
                   _bookAppointmentDto.RegNumber.Equals(RegNumber) &&
                   _bookAppointmentDto.Summary.Equals(Summary) &&
                   _bookAppointmentDto.Advice.Equals(Advice))
                {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Loads the booking behind a calendar entry. The method is async void, so the caller
        /// cannot wait for the vehicle list to finish loading.
        /// </summary>
        public async void Update(AppointmentViewModel booked)
        {
            await Update(booked.Appointment);
        }

        /// <summary>
        /// Makes the given DTO the stored booking and copies every field into the properties, then
        /// rebuilds TimeOfDay and the vehicle list. Each setter goes through PropertyHasChanged, so
        /// setting CustomerRef here also updates IsAppointmentBooked.
        /// </summary>
        public async Task Update(BookAppointmentDto bookAppointmentDto)
        {
            _bookAppointmentDto = bookAppointmentDto;

            AppointmentRef = _bookAppointmentDto.AppointmentRef;

            CustomerRef = _bookAppointmentDto.CustomerRef;
            VehicleRef = _bookAppointmentDto.VehicleRef;

            WorkNumber = _bookAppointmentDto.WorkNumber;
            AppointmentDateTime = _bookAppointmentDto.AppointmentDateTime;
            FirstName = _bookAppointmentDto.FirstName;
            Surname = _bookAppointmentDto.Surname;
            Postcode =_bookAppointmentDto.Postcode;
            Mobile = _bookAppointmentDto.Mobile;
            RegNumber = _bookAppointmentDto.RegNumber;
            Summary = _bookAppointmentDto.Summary;
            Advice = _bookAppointmentDto.Advice;

            // Keeps only hours, minutes and seconds; for example 09:30:15.250 becomes 09:30:15.
            TimeOfDay = new TimeSpan(AppointmentDateTime.TimeOfDay.Hours,
                                     AppointmentDateTime.TimeOfDay.Minutes,
                                     AppointmentDateTime.TimeOfDay.Seconds);

            IsAppointmentBooked = !string.IsNullOrEmpty(CustomerRef);

            // SetVehicle returns at once when there is no customer, so a blank booking leaves the
            // vehicle list as it was.
            await SetVehicle();
        }

        public async Task Update(DateTime dateTime)
        {
            // Starts a fresh blank booking at the given date and time, as the calendar does for a
            // picked day.
            await Update(new BookAppointmentDto() { AppointmentDateTime = dateTime });
        }

        /// <summary>
        /// Fills the customer fields from the customers table for the given ref. It then writes the
        /// ref into both the property and the stored DTO before reloading the vehicles.
        /// </summary>
        private async Task Update(string customerRef)
        {
            // The match uses ordinal string equality on CustomerRef.
            CustomerDetailDto detailDto = DataModel.DataSource.Tables.Customers.Items.FirstOrDefault(x => x.CustomerRef == customerRef);

            FirstName = detailDto.FirstName;
            Surname = detailDto.Surname;
            Mobile = detailDto.Mobile;
            Postcode = detailDto.PostCode;

            CustomerRef = _bookAppointmentDto.CustomerRef = detailDto.CustomerRef;

            await SetVehicle();
        }

        /// <summary>
        /// Rebuilds VehicleItems from the vehicles whose CustomerRef equals the current one. It
        /// then selects the vehicle that matches the current VehicleRef, or the first vehicle when
        /// VehicleRef is empty. The selected vehicle's registration and ref go into both the
        /// properties and the stored DTO; with no match both become empty.
        /// </summary>
        private async Task SetVehicle()
        {
            if (string.IsNullOrEmpty(CustomerRef)) return;
            // Kept so it can be restored after the list is replaced, because a change to
            // VehicleItem in between would overwrite VehicleRef through PropertyHasChanged.
            var oldVehicleRef = VehicleRef;

            var items = await DataModel.DataSource.Tables.Vehicles.GetItems();
            VehicleItems = new ObservableCollection<VehicleDetailDto>(items.Where(v => v.CustomerRef.Equals(CustomerRef)));
           
            VehicleRef = oldVehicleRef;

            if (string.IsNullOrEmpty(VehicleRef))
            {
                VehicleItem = VehicleItems.FirstOrDefault();
            }
            else
            {
                // If VehicleRef names a vehicle not in this customer's list, no item matches,
                // VehicleItem becomes null and both refs end up empty.
                VehicleItem = VehicleItems.FirstOrDefault(v => v.VehicleRef.Equals(VehicleRef));
            }

            RegNumber = VehicleItem != null ? _bookAppointmentDto.RegNumber = VehicleItem.RegNumber : string.Empty;
            VehicleRef = VehicleItem != null ? _bookAppointmentDto.VehicleRef = VehicleItem.VehicleRef : string.Empty;
        }


        /// <summary>
        /// Copies the form into the stored DTO and saves it, storing the SetItem result as the ID.
        /// The vehicle ref always follows the list selection, so VehicleItem must be set.
        /// </summary>
        private async Task CreateAppointment()
        {
            if(!_bookAppointmentDto.VehicleRef.Equals(VehicleItem.VehicleRef))
            {
                VehicleRef = VehicleItem.VehicleRef;
            }

            _bookAppointmentDto.AppointmentRef = AppointmentRef;

            _bookAppointmentDto.CustomerRef = CustomerRef;
            _bookAppointmentDto.VehicleRef = VehicleRef;

            _bookAppointmentDto.WorkNumber = WorkNumber;

            // Joins the day of AppointmentDateTime with TimeOfDay; for example, day D at 00:00
            // with TimeOfDay 10:15:00 is saved as D at 10:15:00.
            _bookAppointmentDto.AppointmentDateTime = new DateTime(AppointmentDateTime.Year,
                                                                   AppointmentDateTime.Month,
                                                                   AppointmentDateTime.Day,
                                                                   TimeOfDay.Hours,
                                                                   TimeOfDay.Minutes,
                                                                   TimeOfDay.Seconds);
            _bookAppointmentDto.FirstName = FirstName;
            _bookAppointmentDto.Surname = Surname;
            _bookAppointmentDto.Postcode = Postcode;
            _bookAppointmentDto.Mobile = Mobile;
            _bookAppointmentDto.RegNumber = RegNumber;
            _bookAppointmentDto.Summary = Summary;
            _bookAppointmentDto.Advice = Advice;

            _bookAppointmentDto.ID = await DataModel.DataSource.Tables.BookAppointments.SetItem(_bookAppointmentDto);
            AppointmentRef = _bookAppointmentDto.AppointmentRef; //update now ID is a value
        }

        #region VehicleRegistration


        /// <summary>
        /// The current customer's vehicles, rebuilt by SetVehicle.
        /// </summary>
        public ObservableCollection<VehicleDetailDto> VehicleItems
        {
            get { return GetValue<ObservableCollection<VehicleDetailDto>>(); }
            set { SetValue(value); }
        }


        /// <summary>
        /// The selected vehicle; setting it updates RegNumber and VehicleRef.
        /// </summary>
        public VehicleDetailDto VehicleItem
        {
            get { return GetValue<VehicleDetailDto>(); }
            set { SetValue(value); }
        }


        #endregion VehicleRegistration

        /// <summary>
        /// True when a customer ref is set; it picks the branch taken in
        /// SearchCustomerCommandExecute.
        /// </summary>
        public bool IsAppointmentBooked
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Time of day edited apart from the date. HasChanged accepts hours 8 to 16 only, and
        /// CreateAppointment combines it with the day of AppointmentDateTime.
        /// </summary>
        public TimeSpan TimeOfDay
        {
            get { return GetValue<TimeSpan>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Set on idle from whether the stored booking has an AppointmentRef.
        /// </summary>
        public bool ShowRemoveAppointment
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        #region Property

        public string AppointmentRef
        {
            get { return GetValue<string>(); }
            set { SetValue(value); } //pk
        }

        public string CustomerRef
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Kept in step with VehicleItem through PropertyHasChanged and SetVehicle.
        /// </summary>
        public string VehicleRef
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string WorkNumber
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Only its date part is saved; the time comes from TimeOfDay.
        /// </summary>
        public DateTime AppointmentDateTime
        {
            get { return GetValue<DateTime>(); }
            set { SetValue(value); }
        }

        public string FirstName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Surname
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Postcode
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Mobile
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string RegNumber
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Summary
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Advice
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion Property       
    }

    /// <summary>
    /// Flat record of the booking fields with DisplayName labels. Every string starts empty and the
    /// date starts at the current moment.
    /// </summary>
    public class BookAppointmentItem
    {
        [DisplayName("Appointment Ref")]
        public string AppointmentRef { get; set; } = string.Empty;

        [DisplayName("Customer Ref")]
        public string CustomerRef { get; set; } = string.Empty;

        [DisplayName("Vehicle Ref")]
        public string VehicleRef { get; set; } = string.Empty;

        [DisplayName("Work number")]
        public string WorkNumber { get; set; } = string.Empty;

        [DisplayName("Appointment date time")]
        public DateTime AppointmentDateTime { get; set; } = DateTime.Now;

        [DisplayName("First Name")]
        public string FirstName { get; set; } = string.Empty;

        [DisplayName("Surname")]
        public string Surname { get; set; } = string.Empty;

        [DisplayName("Post Code")]
        public string Postcode { get; set; } = string.Empty;

        [DisplayName("Mobile number")]
        public string Mobile { get; set; } = string.Empty;

        [DisplayName("Registration Number")]
        public string RegNumber { get; set; } = string.Empty;

        [DisplayName("Summary")]
        public string Summary { get; set; } = string.Empty;

        [DisplayName("Advice")]
        public string Advice { get; set; } = string.Empty;

        /// <summary>
        /// Joins the names with one space, so an empty surname leaves a trailing space.
        /// </summary>
        public string Name => FirstName + " " + Surname;
    }
}
