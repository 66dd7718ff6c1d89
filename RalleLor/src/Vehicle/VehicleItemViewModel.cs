/*
 * Backs the editing of one vehicle. Update copies a VehicleDetailDto into bindable properties,
 * looks up its customer and fills WorkList with its jobs; NewVehicleDetails writes the edited
 * values back into that same DTO. PropertyHasChanged chains reactions: a chosen make is copied to
 * CarMake and rebuilds the model list from VehicleList, a chosen model is copied to CarModel, and
 * a new CustomerRef refreshes the customer name and address. Update reads VehicleList through that
 * chain, and reads CarMakeList when the vehicle has no make, so both need values before it runs.
 * WorkCompleted and WorkCompletedViewModel each wrap one job and open its invoice, or its
 * worksheet when no invoice exists.
 */
using RalleLor.Custormer;
using RalleLor.DataModel;
using RalleLor.WorkDetail.WorkSheet;
using NNViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using IVehicle = RalleLor.Vehicle.IVehicle;

namespace RalleLor.Vehicle
{
    //************************************************************************

    public class VehicleItemViewModel : ViewModel, IVehicle
    {

        /// <summary>
        /// Customer list read on the first Update and kept for the life of this instance.
        /// </summary>
        private IEnumerable<CustomerDetailDto> _customers;

        /// <summary>
        /// Rebuilt by each Update, with one entry per work number of the vehicle.
        /// </summary>
        public ObservableCollection<WorkCompleted> WorkList { get; } = new ObservableCollection<WorkCompleted>();

        public VehicleItemViewModel()
        {
            SelectCustomerCommand = new Command(SelectCustomerCommandExecute);
        }

        //--------------------------------------------------------------------

        protected override void OnIdle(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reactions run only when the base call returns true; the property name then selects what
        /// else must follow.
        /// </summary>
        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (base.PropertyHasChanged(propertyName) == false)
            {
                return false;
            }

            switch (propertyName)
            {
                case nameof(CarMakeItem):
                    {
                        // CarMake is set before UpdateModelItem runs. That method sets
                        // CarModelItem, whose case below copies it into CarModel, so one make
                        // choice updates the make, the model list and the model.
                        CarMake = CarMakeItem;
                        UpdateModelItem(CarMakeItem);
                        break;
                    }

                case nameof(CarModelItem):
                    {
                        // Only copies the choice; the make and the model list stay as they are.
                        CarModel = CarModelItem;
                        break;
                    }

                case nameof(CustomerRef):
                    {
                        // Runs both when the customer dialog sets a reference and when Update
                        // loads one.
                        UpdateCustomer();
                        break;
                    }

                case nameof(VehicleItem):
                    {
                        break;
                    }
            }
            return true;
        }

        //--------------------------------------------------------------------

        public Command SelectCustomerCommand { get; }


        /// <summary>
        /// Nothing changes unless the dialog is confirmed; both the ID and the reference are then
        /// taken from the chosen customer.
        /// </summary>
        private async void SelectCustomerCommandExecute(object param)
        {
            SelectCustormerViewModel model = new SelectCustormerViewModel();

            if (await ShowDialogAsync(new SelectCustormerView(), model))
            {
                CustomerID = model.Customer.ID;
                CustomerRef = model.Customer.CustomerRef;
            }
        }

        //--------------------------------------------------------------------

        public DataModel.VehicleDetailDto NewVehicleDetails()
        {
            // Writes into the DTO that Update loaded rather than a new one, so the caller receives
            // the same object that VehicleItem holds.
            VehicleItem.CustomerID = CustomerID;
            VehicleItem.CustomerRef = CustomerRef ?? string.Empty;
            VehicleItem.VehicleRef = VehicleRef ?? string.Empty;
            // When CarMake or CarModel is null, the typed text is stored instead.
            VehicleItem.CarMake = CarMake ?? CarMakeText;
            VehicleItem.CarModel = CarModel ?? CarModelText;
            VehicleItem.RegNumber = RegNumber ?? string.Empty;
            VehicleItem.VINnumber = VINnumber ?? string.Empty;
            VehicleItem.EngineNumber = EngineNumber ?? string.Empty;
            VehicleItem.Mileage = Mileage ?? string.Empty;
            VehicleItem.MOTValue = MOTValue;
            VehicleItem.Fuel = Fuel;
            // Both dates come from the DateTime properties, formatted by ToShortDateString in the
            // current culture, not from the MOTdate and Servicedate strings.
            VehicleItem.MOTdate = MOTdateTime.ToShortDateString();
            VehicleItem.Servicedate = ServicedateTime.ToShortDateString();
            VehicleItem.Scheduledate = Scheduledate;
            VehicleItem.Comment = Comment ?? string.Empty;
            return VehicleItem;
        }

        /// <summary>
        /// Compares each edited field with the loaded DTO and stops at the first difference. With
        /// no DTO loaded it reports no change, which is the case while Update is filling the
        /// fields.
        /// </summary>
        public bool HasCHanged()
        {
            if (VehicleItem == null)
            {
                return false;
            }

            if (CustomerID != VehicleItem.CustomerID) return true;
            if (!CustomerRef.Equals(VehicleItem.CustomerRef)) return true;
            if (!VehicleRef.Equals(VehicleItem.VehicleRef)) return true;
            if (!CarMake.Equals(VehicleItem.CarMake)) return true;
            if (!CarModel.Equals(VehicleItem.CarModel)) return true;
            if (!RegNumber.Equals(VehicleItem.RegNumber)) return true;
            if (!VINnumber.Equals(VehicleItem.VINnumber)) return true;
            if (!EngineNumber.Equals(VehicleItem.EngineNumber)) return true;
            if (!Mileage.Equals(VehicleItem.Mileage)) return true;
            if (!MOTValue.Equals(VehicleItem.MOTValue)) return true;
            if (!Fuel.Equals(VehicleItem.Fuel)) return true;
            if (!MOTdate.Equals(VehicleItem.MOTdate)) return true;
            if (!Servicedate.Equals(VehicleItem.Servicedate)) return true;
            if (!Scheduledate.Equals(VehicleItem.Scheduledate)) return true;
            if (!Comment.Equals(VehicleItem.Comment)) return true;

            return false;
        }

        //--------------------------------------------------------------------

        public async void Update(DataModel.VehicleDetailDto vehicle)
        {
            // Clearing the DTO first keeps HasCHanged at false while the fields below are
            // overwritten one at a time.
            VehicleItem = null;

            // The customer table is awaited before any field is set, so the rest of Update runs
            // only after that load completes.
            if (_customers == null)
            {
                _customers = await DataModel.DataSource.Tables.Customers.GetItems();
            }

            // A null vehicle gives CustomerID -1, empty strings, and zero for the MOT value and
            // fuel.
            CustomerID = vehicle?.CustomerID?? -1;
            CustomerRef = vehicle?.CustomerRef?? string.Empty;
            VehicleRef = vehicle?.VehicleRef?? string.Empty;
            CarMake = vehicle?.CarMake?? string.Empty;
            CarModel = vehicle?.CarModel?? string.Empty;
            RegNumber = vehicle?.RegNumber?? string.Empty;
            VINnumber = vehicle?.VINnumber?? string.Empty;
            EngineNumber = vehicle?.EngineNumber?? string.Empty;
            Mileage = vehicle?.Mileage?? string.Empty;
            MOTValue = vehicle?.MOTValue?? 0d;
            Fuel = vehicle?.Fuel ?? 0d;
            MOTdate = vehicle?.MOTdate?? string.Empty;
            Servicedate = vehicle?.Servicedate?? string.Empty;
            Scheduledate = vehicle?.Scheduledate?? string.Empty;
            Comment = vehicle?.Comment?? string.Empty;

            // A vehicle without a date shows today's, not the one of the vehicle before.
            if (string.IsNullOrEmpty(vehicle?.MOTdate) == false)
            {
                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // text it cannot read.
                MOTdateTime = Convert.ToDateTime(vehicle.MOTdate);
            }
            else
            {
                MOTdateTime = DateTime.Now;
            }

            if (string.IsNullOrEmpty(vehicle?.Servicedate)==false)
            {
                ServicedateTime = Convert.ToDateTime(vehicle.Servicedate);
            }
            else
            {
                ServicedateTime = DateTime.Now;
            }

            // Cleared before refilling so that jobs of the previous vehicle do not remain.
            WorkList.Clear();

            // DistinctBy keeps the first row for each WorkNumber, so three detail rows for job 12
            // and one for job 15 give two entries.
            foreach (var v in DataSource.Tables.WorkDetail.GetItems(vehicle).DistinctBy(v=>v.WorkNumber))
            {
                WorkList.Add(new WorkCompleted(v));
            }

            // Set only after every field holds the new values, so change checks start from this
            // point.
            VehicleItem = vehicle;
            // Refreshes the name and address from the CustomerRef just loaded.
            UpdateCustomer();

            // Normalised to upper case without outer spaces, so " ford " becomes "FORD"; setting
            // it starts the make chain in PropertyHasChanged.
            CarMakeItem = CarMake.ToUpper().Trim();

            if (string.IsNullOrEmpty(CarMakeItem))
            {
                // With no make, the first entry of CarMakeList is chosen, or null when that list
                // is empty.
                CarMakeItem = CarMakeList.FirstOrDefault();
            }
        }
        
        //--------------------------------------------------------------------

        private void UpdateCustomer()
        {
            // Looks the customer up by reference; when none is found, the name and address show
            // placeholder text.
            CustomerItem =  DataSource.Tables.Customers.GetItem(CustomerRef);
            Name = CustomerItem?.ToString() ?? "Customer Not Found";
            Address = CustomerItem?.Address ?? "Address not found";
        }

        //--------------------------------------------------------------------

        private void UpdateModelItem(string carMake)
        {
            // Collects the model names of VehicleList entries whose make equals carMake exactly,
            // ordered by trimmed name, then upper-cased and trimmed. Models "Focus ", "Fiesta" and
            // "Focus" give FIESTA and FOCUS after Distinct.
            var list = 
                    from x in VehicleList
                    where x.CarMake.Equals(carMake)
                    orderby x.CarModel.Trim()
                    select x.CarModel.ToUpper().Trim();

            if(list != null)
            {
                CarModelList = new ObservableCollection<string>(list.Distinct());
            }
            
            // The vehicle's own model stays selected in the same normalised form, and only an
            // empty model falls back to the first listed one. Setting it copies the value back
            // into CarModel through PropertyHasChanged.
            CarModelItem = CarModel?.ToUpper().Trim();

            if (string.IsNullOrEmpty(CarModelItem))
            {
                CarModelItem = CarModelList.FirstOrDefault();
            }
        }
        
        //--------------------------------------------------------------------
        
        public ObservableCollection<VehicleDetailDto> VehicleList
        {
            // Source rows for the model list; UpdateModelItem reads it whenever the make changes.
            get { return GetValue<ObservableCollection<VehicleDetailDto>>(nameof(VehicleList)); }
            set { SetValue(value, nameof(VehicleList)); }
        }
        
        //--------------------------------------------------------------------

        public ObservableCollection<string> CarMakeList
        {
            // Candidate makes; Update takes the first entry when the vehicle has none.
            get { return GetValue<ObservableCollection<string>>(nameof(CarMakeList)); }
            set { SetValue(value, nameof(CarMakeList)); }
        }

        //--------------------------------------------------------------------
        
        public string CarMakeItem
        {
            get { return GetValue<string>(nameof(CarMakeItem)); }
            set { SetValue(value, nameof(CarMakeItem)); }
        }

        //--------------------------------------------------------------------
        
        public string CarMakeText
        {
            // Read only by NewVehicleDetails, as the make stored when CarMake is null.
            get { return GetValue<string>(nameof(CarMakeText)); }
            set { SetValue(value, nameof(CarMakeText)); }
        }

        //--------------------------------------------------------------------
        
        public ObservableCollection<string> CarModelList
        {
            get { return GetValue<ObservableCollection<string>>(nameof(CarModelList)); }
            set { SetValue(value, nameof(CarModelList)); }
        }

        //--------------------------------------------------------------------
        
        public string CarModelItem
        {
            get { return GetValue<string>(nameof(CarModelItem)); }
            set { SetValue(value, nameof(CarModelItem)); }
        }

        //--------------------------------------------------------------------
        
        public string CarModelText
        {
            // Read only by NewVehicleDetails, as the model stored when CarModel is null.
            get { return GetValue<string>(nameof(CarModelText)); }
            set { SetValue(value, nameof(CarModelText)); }
        }

        //--------------------------------------------------------------------
        
        public DataModel.VehicleDetailDto VehicleItem
        {
            // Null while Update fills the fields, which HasCHanged treats as unchanged.
            get { return GetValue<VehicleDetailDto>(nameof(VehicleItem)); }
            set { SetValue(value, nameof(VehicleItem)); }
        }

        //--------------------------------------------------------------------
        
        public CustomerItem CustomerItem
        {
            // Null when no customer matches CustomerRef.
            get { return GetValue<CustomerItem>(nameof(CustomerItem)); }
            set { SetValue(value, nameof(CustomerItem)); }
        }

        //--------------------------------------------------------------------
        
        public string Name
        {
            get { return GetValue<string>(nameof(Name)); }
            set { SetValue(value, nameof(Name)); }
        }

        //--------------------------------------------------------------------
        
        public string Address
        {
            get { return GetValue<string>(nameof(Address)); }
            set { SetValue(value, nameof(Address)); }
        }

        //--------------------------------------------------------------------
        
        public DateTime MOTdateTime
        {
            // Parsed from the DTO's MOTdate string, or today when that string is empty;
            // NewVehicleDetails stores it back as a short date string.
            get { return GetValue<DateTime>(nameof(MOTdateTime)); }
            set { SetValue(value, nameof(MOTdateTime)); }
        }

        //--------------------------------------------------------------------
        
        public DateTime ServicedateTime
        {
            get { return GetValue<DateTime>(nameof(ServicedateTime)); }
            set { SetValue(value, nameof(ServicedateTime)); }
        }

        //--------------------------------------------------------------------

        public int CustomerID
        {
            // -1 when Update is given no vehicle.
            get { return GetValue<int>(nameof(CustomerID)); }
            set { SetValue(value, nameof(CustomerID)); }
        }

        public string CustomerRef
        {
            get { return GetValue<string>(nameof(CustomerRef)); }
            set { SetValue(value, nameof(CustomerRef)); }
        }

        //--------------------------------------------------------------------
        
        public string VehicleRef
        {
            get { return GetValue<string>(nameof(VehicleRef)); }
            set { SetValue(value, nameof(VehicleRef)); }
        }
        
        //--------------------------------------------------------------------
        
        public string CarMake
        {
            get { return GetValue<string>(nameof(CarMake)); }
            set { SetValue(value, nameof(CarMake)); }
        }

        //--------------------------------------------------------------------
        
        public string CarModel
        {
            get { return GetValue<string>(nameof(CarModel)); }
            set { SetValue(value, nameof(CarModel)); }
        }

        //--------------------------------------------------------------------
        
        public string RegNumber
        {
            get { return GetValue<string>(nameof(RegNumber)); }
            set { SetValue(value, nameof(RegNumber)); }
        }

        //--------------------------------------------------------------------
        
        public string VINnumber
        {
            get { return GetValue<string>(nameof(VINnumber)); }
            set { SetValue(value, nameof(VINnumber)); }
        }

        //--------------------------------------------------------------------
        
        public string EngineNumber
        {
            get { return GetValue<string>(nameof(EngineNumber)); }
            set { SetValue(value, nameof(EngineNumber)); }
        }

        //--------------------------------------------------------------------
        
        public string Mileage
        {
            get { return GetValue<string>(nameof(Mileage)); }
            set { SetValue(value, nameof(Mileage)); }
        }

        //--------------------------------------------------------------------
        
        public double MOTValue
        {
            // Copied between the DTO and this property unchanged; 0 when Update is given no
            // vehicle.
            get { return GetValue<double>(nameof(MOTValue)); }
            set { SetValue(value, nameof(MOTValue)); }
        }

        //--------------------------------------------------------------------
        
        public double Fuel
        {
            get { return GetValue<double>(nameof(Fuel)); }
            set { SetValue(value, nameof(Fuel)); }
        }

        //--------------------------------------------------------------------
        
        public string MOTdate
        {
            get { return GetValue<string>(nameof(MOTdate)); }
            set { SetValue(value, nameof(MOTdate)); }
        }

        //--------------------------------------------------------------------
        
        public string Servicedate
        {
            get { return GetValue<string>(nameof(Servicedate)); }
            set { SetValue(value, nameof(Servicedate)); }
        }

        //--------------------------------------------------------------------
        
        public string Scheduledate
        {
            get { return GetValue<string>(nameof(Scheduledate)); }
            set { SetValue(value, nameof(Scheduledate)); }
        }

        //--------------------------------------------------------------------
        
        public string Comment
        {
            get { return GetValue<string>(nameof(Comment)); }
            set { SetValue(value, nameof(Comment)); }
        }
    }

    //************************************************************************

    public class WorkCompleted : ViewModel
    {
        //--------------------------------------------------------------------

        public WorkCompleted(DataModel.WorkDetailDto workDetail)
        {
            // Wraps one job in the vehicle's work list. The invoice is looked up once here, and
            // null means the job has not been invoiced.
            WorkDetail = workDetail;
            Invoice = DataSource.Tables.CustomerInvoice.GetItem(workDetail);

            OpenInvoiceCommand = new Command(OpenInvoiceCommandExecute);
        }

        //--------------------------------------------------------------------

        protected override void OnIdle(object sender, EventArgs e)
        {
        }

        //--------------------------------------------------------------------

        public DataModel.WorkDetailDto WorkDetail { get; }
        public DataModel.InvoiceDto Invoice { get; }
        public Command OpenInvoiceCommand { get; }

        //--------------------------------------------------------------------

        private async void OpenInvoiceCommandExecute()
        {
            if (Invoice == null)
            {
                // The appointment found for the job goes to the worksheet as it is, even when none
                // is found; the dialog's result is not used.
                var appointment = DataModel.DataSource.Tables.BookAppointments.GetAppointment(WorkDetail);

                if (await ShowDialogAsync(new WorksheetView(), new WorksheetViewModel(WorkDetail, appointment)))
                {
                }
            }
            else
            {
                // An invoiced job opens its invoice instead of the worksheet.
                await ShowDialogAsync(new Custormer.Invoice.InvoiceView(), new Custormer.Invoice.InvoiceViewModel(Invoice));
            }
        }
    }

    //************************************************************************

    public class WorkCompletedViewModel : ViewModel
    {
        //--------------------------------------------------------------------

        public WorkCompletedViewModel(WorkDetailDto workDetail)
        {
            // Same job-and-invoice wrapper as WorkCompleted, with the invoice also read once at
            // construction.
            WorkDetail = workDetail;
            Invoice = DataSource.Tables.CustomerInvoice.GetItem(workDetail);
            OpenInvoiceCommand = new Command(OpenInvoiceCommandExecute);
        }

        //--------------------------------------------------------------------

        protected override void OnIdle(object sender, EventArgs e)
        {
        }

        //--------------------------------------------------------------------
        public WorkDetailDto WorkDetail { get; }
        public InvoiceDto Invoice { get; }
        public Command OpenInvoiceCommand { get; }


        private async void OpenInvoiceCommandExecute()
        {
            // Without an invoice, the job's worksheet is opened through its booked appointment.
            if (Invoice == null)
            {
                var appointment = DataSource.Tables.BookAppointments.GetAppointment(WorkDetail);
                // A job whose booking was removed has no sheet to open.
                if (appointment == null) return;

                if (await ShowDialogAsync(new WorksheetView(), new WorksheetViewModel(WorkDetail, appointment)))
                {
                }
            }
            else
            {
                // With an invoice on record, the invoice view opens and its result is ignored.
                await ShowDialogAsync(new Custormer.Invoice.InvoiceView(), new Custormer.Invoice.InvoiceViewModel(Invoice));
            }
        }

    }

}
