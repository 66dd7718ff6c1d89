/*
 * Edits a single vehicle record. Loaded copies a VehicleDetailDto into bindable properties, OnIdle
 * compares them with that DTO to set IsDirty, and Apply validates, writes them back and saves.
 * Make and model are chained: choosing a make copies it to CarMake and reloads the model list for
 * that make. Date pickers mirror the MOT and service date strings. A customer can be picked
 * through a dialog, which is enabled only when the record starts without a customer reference.
 * _vehicleDto is both the baseline for change detection and the object that gets saved.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using RalleLor.Custormer;
using RalleLor.DataModel;
using NNViewModel;
using LinqExtension = NNViewModel.LinqExtension;

namespace RalleLor.Vehicle
{
    public class VehicleDetailViewModel : ElementViewModel, IVehicle
    {

        #region Properties

        public ObservableCollection<string> CarMakeList
        {
            get => GetValue<ObservableCollection<string>>();
            set => SetValue(value);
        }

        /// <summary>
        /// The entry selected in the make list. Setting it copies the value to CarMake and reloads
        /// CarModelList.
        /// </summary>
        public string CarMakeItem
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The typed make text. Validation and saving use this, not CarMake.
        /// </summary>
        public string CarMakeText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ObservableCollection<string> CarModelList
        {
            get => GetValue<ObservableCollection<string>>();
            set => SetValue(value);
        }

        public string CarModelItem
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string CarModelText
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// The picker value. Each change rewrites MOTdate as a short date string in the current
        /// culture.
        /// </summary>
        public DateTime MOTdateTime
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }

        public DateTime ServicedateTime
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }


        /// <summary>
        /// This list is get-only, so UpdateVehicle clears and refills the same instance instead of
        /// replacing it.
        /// </summary>
        public IList<WorkCompletedViewModel> WorkList { get; } = new ObservableCollection<WorkCompletedViewModel>();

        public Custormer.CustomerItem CustomerItem
        {
            get => GetValue<Custormer.CustomerItem>();
            set => SetValue(value);
        }

        public string Name
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Address
        {
            get => GetValue<string>();
            set => SetValue(value);
        }


        /// <summary>
        /// True only when the record was built from a DTO or customer with an empty CustomerRef.
        /// The parameterless constructor leaves it false.
        /// </summary>
        public bool AllowCustomerSelection
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        #endregion

        #region IVehicle

        public int CustomerID
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string CustomerRef
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string VehicleRef
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string CarMake
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string CarModel
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string RegNumber
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string VINnumber
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string EngineNumber
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Mileage
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public double MOTValue
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        public double Fuel
        {
            get => GetValue<double>();
            set => SetValue(value);
        }

        public string MOTdate
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Servicedate
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Scheduledate
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Comment
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        #endregion
        
        /// <summary>
        /// The loaded record, used as the change-detection baseline. NewVehicleDetails overwrites
        /// it in place, and after saving a new vehicle it is replaced by the stored copy.
        /// </summary>
        private VehicleDetailDto _vehicleDto;

        #region Commands

        public Command SelectCustomerCommand { get; }

        private async void SelectCustomerCommandExecute(object param)
        {
            // If the dialog is cancelled the customer fields are left as they were. On OK, the
            // customer's ID and reference are copied and the name and address are refreshed.
            var model = new SelectCustormerViewModel();
            var ok = await this.ShowDialogAsync(new SelectCustormerView(), model);
            if (ok)
            {
                CustomerID = model.Customer.ID;
                CustomerRef = model.Customer.CustomerRef;
                UpdateCustomer();
            }
        }
        #endregion

        #region Methods

        public VehicleDetailViewModel()
        {
            // An empty DTO means UpdateVehicle always has a record to copy, even for a brand-new
            // vehicle.
            _vehicleDto = new VehicleDetailDto();
            SelectCustomerCommand = new Command(SelectCustomerCommandExecute);
            AllowCustomerSelection = false;
        }

        public VehicleDetailViewModel(VehicleDetailDto vehicleDto)
            : this()
        {
            _vehicleDto = vehicleDto;
            // An existing customer on the record locks the selection. A record with no customer
            // lets the user pick one.
            AllowCustomerSelection = string.IsNullOrEmpty(_vehicleDto.CustomerRef);
        }

        public VehicleDetailViewModel(CustomerDetailDto customer)
            : this()
        {
            // A new vehicle pre-assigned to this customer. Selection is enabled only if that
            // customer has no reference.
            _vehicleDto.CustomerID = customer.ID;
            _vehicleDto.CustomerRef = customer.CustomerRef;
            AllowCustomerSelection = string.IsNullOrEmpty(_vehicleDto.CustomerRef);

        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            // Every Loaded reloads from _vehicleDto, discarding property edits that were not
            // saved.
            UpdateVehicle();
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            // The flag is updated before the base idle handling runs.
            IsDirty = HasCHanged();
            base.OnIdle(sender, e);
        }

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName))
                return false;

            switch (propertyName)
            {
                case "CarMakeItem":
                    CarMake = CarMakeItem;
                    // The DTO's stored model is passed so the model selection is restored if that
                    // entry exists in the new list.
                    UpdateVehicleModel(CarMakeItem, _vehicleDto.CarModel);
                    break;
                case "CarModelItem":
                    CarModel = CarModelItem;
                    break;

                case "MOTdateTime":
                    // The format follows the current culture, and UpdateVehicle parses it back
                    // with Convert.ToDateTime under the same culture.
                    MOTdate = MOTdateTime.ToShortDateString();
                    break;

                case "ServicedateTime":
                    Servicedate = ServicedateTime.ToShortDateString();
                    break;
            }
            return true;
        }

        protected override async void ApplyExecute(object parameter)
        {
            // Nothing is saved when validation fails, and the window stays open unapplied.
            if (CheckVehicleDetails())
            {
                // SetItem's return value becomes the record ID.
                _vehicleDto.ID = await DataSource.Tables.Vehicles.SetItem(NewVehicleDetails());
                // A vehicle without a VehicleRef is read back from the table, so the DTO carries
                // the record as stored.
                if (string.IsNullOrEmpty(VehicleRef))
                {
                    _vehicleDto = await DataSource.Tables.Vehicles.GetItem(_vehicleDto.ID);
                }

                // Copying the saved DTO back into the properties makes HasCHanged compare equal
                // again.
                UpdateVehicle();
                base.ApplyExecute(parameter);
            }
        }

        /// <summary>
        /// Fills and returns the same _vehicleDto instance, taking make and model from the Text
        /// properties. After this call the change-detection baseline already holds the edited
        /// values.
        /// </summary>
        public VehicleDetailDto NewVehicleDetails()
        {
            _vehicleDto.CustomerID = CustomerID;
            _vehicleDto.CustomerRef = CustomerRef;
            _vehicleDto.VehicleRef = VehicleRef;
            _vehicleDto.CarMake = CarMakeText;
            _vehicleDto.CarModel = CarModelText;
            _vehicleDto.RegNumber = RegNumber;
            _vehicleDto.VINnumber = VINnumber;
            _vehicleDto.EngineNumber = EngineNumber;
            _vehicleDto.Mileage = Mileage;
            _vehicleDto.MOTValue = MOTValue;
            _vehicleDto.Fuel = Fuel;
            _vehicleDto.MOTdate = MOTdate;
            _vehicleDto.Servicedate = Servicedate;
            _vehicleDto.Scheduledate = Scheduledate;
            _vehicleDto.Comment = Comment;
            return _vehicleDto;
        }

        private bool CheckVehicleDetails()
        {
            // All missing fields are collected so that a single message box lists every one.
            var err = new StringBuilder(string.Empty);
            if (string.IsNullOrEmpty(CarMakeText))
            {
                err.Append("Invalid Car Make \n");
            }

            if (string.IsNullOrEmpty(CarModelText))
            {
                err.Append("Invalid Car Model \n");
            }

            if (string.IsNullOrEmpty(RegNumber))
            {
                err.Append("Invalid Reg NUmber \n");
            }

            if (string.IsNullOrEmpty(Mileage))
            {
                err.Append("Invalid Mileage \n");
            }

            if (err.Length > 0)
            {
                MessageBox.Show(err.ToString(), "Vehicle Details not complete", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // True only when make, model, registration and mileage are all non-empty.
            return err.Length == 0;
        }

        /// <summary>
        /// Returns true unless every compared field matches the DTO. Each nested test only narrows
        /// toward "unchanged", and the Comment test gives the final answer. A null DTO counts as
        /// unchanged. The string properties are compared with Equals, which relies on UpdateVehicle
        /// having replaced nulls with empty strings. Make and model are compared through the Text
        /// properties, and a null there counts as changed.
        /// </summary>
        private bool HasCHanged()
        {
            if (_vehicleDto == null)
                return false;

            var hasChanged = true;
            if (CustomerID == _vehicleDto.CustomerID
             && CustomerRef.Equals(_vehicleDto.CustomerRef)
             && VehicleRef.Equals(_vehicleDto.VehicleRef))
            {
                if (CarMakeText?.Equals(_vehicleDto.CarMake) ?? false)
                {
                    if ((CarModelText?.Equals(_vehicleDto.CarModel) ?? false) 
                        && RegNumber.Equals(_vehicleDto.RegNumber) 
                        && VINnumber.Equals(_vehicleDto.VINnumber)
                        && EngineNumber.Equals(_vehicleDto.EngineNumber) 
                        && Mileage.Equals(_vehicleDto.Mileage))
                    {
                        if (MOTValue.Equals(_vehicleDto.MOTValue))
                        {
                            if (Fuel.Equals(_vehicleDto.Fuel) 
                                && MOTdate.Equals(_vehicleDto.MOTdate) 
                                && Servicedate.Equals(_vehicleDto.Servicedate)
                                && Scheduledate.Equals(_vehicleDto.Scheduledate))
                            {
                                hasChanged = !Comment.Equals(_vehicleDto.Comment);
                            }
                        }
                    }
                }
            }

            return hasChanged;
        }

        private void UpdateVehicle()
        {
            CustomerID = _vehicleDto.CustomerID;
            // Nulls become empty strings, so the Equals calls in HasCHanged have a non-null
            // receiver.
            CustomerRef = _vehicleDto.CustomerRef ?? string.Empty;
            VehicleRef = _vehicleDto.VehicleRef ?? string.Empty;
            CarMake = _vehicleDto.CarMake ?? string.Empty;
            CarModel = _vehicleDto.CarModel ?? string.Empty;
            RegNumber = _vehicleDto.RegNumber ?? string.Empty;
            VINnumber = _vehicleDto.VINnumber ?? string.Empty;
            EngineNumber = _vehicleDto.EngineNumber ?? string.Empty;
            Mileage = _vehicleDto.Mileage ?? string.Empty;
            MOTValue = _vehicleDto.MOTValue;
            Fuel = _vehicleDto.Fuel;
            MOTdate = _vehicleDto.MOTdate ?? string.Empty;
            Servicedate = _vehicleDto.Servicedate ?? string.Empty;
            Scheduledate = _vehicleDto.Scheduledate ?? string.Empty;
            Comment = _vehicleDto.Comment ?? string.Empty;
            
            // An empty date shows today in the picker. Setting MOTdateTime rewrites MOTdate
            // through PropertyHasChanged, so after this step MOTdate holds the picker's date
            // string.
            if (!string.IsNullOrEmpty(MOTdate))
            {
                MOTdateTime = Convert.ToDateTime(MOTdate);
            }
            else
            {
                MOTdateTime = DateTime.Now;
            }

            if (!string.IsNullOrEmpty(Servicedate))
            {
                ServicedateTime = Convert.ToDateTime(Servicedate);
            }
            else
            {
                ServicedateTime = DateTime.Now;
            }
            
            UpdateCustomer();

            WorkList.Clear();
            // DistinctBy keeps only the first work row per WorkNumber, so each job appears once.
            foreach (var work in DataSource.Tables.WorkDetail.GetItems(_vehicleDto).
                                        DistinctBy(v => v.WorkNumber))
            {
                WorkList.Add(new WorkCompletedViewModel(work));
            }

            // The list is filled before the item is set so the selection can find its entry.
            // Setting CarMakeItem then loads the matching model list.
            CarMakeList = new ObservableCollection<string>(DataSource.Tables.Vehicles.GetVehicleMake());
            CarMakeItem = CarMake;
            // The lists are upper case, so a stored make or model may match no entry; the edit
            // boxes show the stored text.
            CarMakeText = CarMake;
            CarModelText = CarModel;
        }

        private void UpdateCustomer()
        {
            CustomerItem = DataSource.Tables.Customers.GetItem(CustomerRef);
            Name = CustomerItem?.ToString() ?? "Customer Not Found";
            Address = CustomerItem?.Address ?? "Address not found";
        }

        private void UpdateVehicleModel(string carMake, string carModel)
        {
            // The model list is loaded for the currently selected make, and then the given model
            // is selected.
            CarModelList = new ObservableCollection<string>(DataSource.Tables.Vehicles.GetVehicleModel(CarMakeItem));
            CarModelItem = carModel;
        }

        #endregion
    }
}
