/*
 * Lists stored vehicles and lets the user pick one, narrowing the list with registration, make and
 * model search boxes. Loaded fetches all vehicles once into _vehicles, sorted by registration, and
 * shows them in VehicleList. Every later filter builds a fresh VehicleList from _vehicles, never
 * from the filtered list, and selects the first match. PropertyHasChanged routes changes by
 * property name: search text re-filters the list, and a new VehicleItem looks up that vehicle's
 * customer name and address.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using RalleLor.Custormer;
using RalleLor.DataModel;
using NNViewModel;

namespace RalleLor.Vehicle
{
    public class SelectVehicleViewModel : ElementViewModel
    {
        public ObservableCollection<VehicleDetailDto> VehicleList
        {
            get => GetValue<ObservableCollection<VehicleDetailDto>>();
            set => SetValue(value);
        }
        
        public VehicleDetailDto VehicleItem
        {
            get => GetValue<VehicleDetailDto>();
            set => SetValue(value);
        }

        /// <summary>
        /// Unlike the other properties this one is a plain auto-property, so it does not go through
        /// GetValue/SetValue.
        /// </summary>
        public bool HasWorkDetails { get; set; }

        public string SearchRegnumber
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string SearchCarMake
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string SearchCarModel
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public CustomerDetailDto Customer
        {
            get => GetValue<CustomerDetailDto>();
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
        /// The full vehicle set, and the "already loaded" flag, since it stays null until the first
        /// Loaded completes. Because OrderBy is deferred, this holds a query, and each filter
        /// enumeration runs the sort again.
        /// </summary>
        private System.Collections.Generic.IEnumerable<VehicleDetailDto> _vehicles;

        public SelectVehicleViewModel()
        {
            // Starting with an empty vehicle gives the CustomerRef constructor an object to write
            // into. It also makes OnIdle report dirty from the start.
            VehicleItem = new VehicleDetailDto();
        }

        public SelectVehicleViewModel(CustomerItem customerItem)
            : this()
        {
            VehicleItem.CustomerRef = customerItem.CustomerRef;
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            // Here dirty means only that a vehicle is selected, not that anything was edited.
            IsDirty = VehicleItem != null;
        }

        protected override async void Loaded(object sender, RoutedEventArgs e)
        {
            // Only the first Loaded fetches. Later Loaded events keep the current list, filters
            // and selection.
            if (_vehicles != null)
            {
                return;
            }

            _vehicles = await DataSource.Tables.Vehicles.GetItems();
            // Leading and trailing spaces are ignored in this sort, so " AB1" sorts as "AB1".
            _vehicles = _vehicles?.OrderBy(x => x.RegNumber.Trim());
            VehicleList = new ObservableCollection<VehicleDetailDto>(_vehicles);
        }

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            // When the base reports no change, nothing is recomputed and false is passed on.
            if (!base.PropertyHasChanged(propertyName))
                return false;

            switch (propertyName)
            {
                case "VehicleItem":
                    // This also runs when UpdateSearch selects the first match, so the name and
                    // address follow the filtered selection.
                    UpdateCustomer(VehicleItem);
                    break;

                case "SearchRegnumber":
                case "SearchCarMake":
                case "SearchCarModel":
                    UpdateSearch();
                    break;
            }

            return true;
        }

        protected override async void ApplyExecute(object parameter)
        {
            // Nothing is stored here. The chosen vehicle is whatever VehicleItem holds.
            base.ApplyExecute(parameter);
        }

        private void UpdateCustomer(VehicleItem vehicleItem)
        {
            // A null vehicle passes a null reference to the lookup. The fallback texts below then
            // apply if no customer comes back.
            Customer = DataSource.Tables.Customers.GetItem(vehicleItem?.CustomerRef);
            Name = Customer?.ToString() ?? "Customer Not Found";
            Address = Customer?.Address ?? "Address not found";
        }

        private void UpdateSearch()
        {
            // An empty filter matches everything. A filter is a case-insensitive prefix match, and
            // a vehicle whose field is null or shorter than the filter text is left out. For
            // example, "ab1" matches "AB12 CDE". Registrations are compared without spaces, so
            // "ab12c" matches it too. A filter typed before the list has loaded waits for the next.
            if (_vehicles == null) return;
            // This sort uses RegNumber untrimmed, unlike the first load, so the order can differ
            // when registrations carry leading spaces.
            VehicleList = new ObservableCollection<VehicleDetailDto>(_vehicles.Where(x =>
                {
                    var regMatches = string.IsNullOrEmpty(SearchRegnumber);
                    var makeMatches = string.IsNullOrEmpty(SearchCarMake);
                    var modelMatches = string.IsNullOrEmpty(SearchCarModel);

                    if (!regMatches)
                    {
                        if (x.RegNumber != null)
                        {
                            // Both sides are upper-cased before the ordinal comparison, which is
                            // what makes the prefix test case-insensitive.
                            regMatches = x.RegNumber.Replace(" ", "").ToUpper().StartsWith(
                                        SearchRegnumber.Replace(" ", "").ToUpper(), StringComparison.Ordinal);
                        }
                    }

                    if (!makeMatches)
                    {
                        if (x.CarMake?.Length >= SearchCarMake?.Length)
                        {
                            // Unlike registrations, spaces are kept here, so a make with a space
                            // in it must be typed with the space.
                            makeMatches = x.CarMake.Substring(0, SearchCarMake.Length).ToUpper() ==
                                         SearchCarMake.ToUpper();
                        }
                    }

                    if (!modelMatches)
                    {
                        if (x.CarModel?.Length >= SearchCarModel?.Length)
                        {
                            modelMatches = x.CarModel.Substring(0, SearchCarModel.Length).ToUpper() ==
                                          SearchCarModel.ToUpper();
                        }
                    }

                    return regMatches && makeMatches && modelMatches;
                }).OrderBy(x => x.RegNumber)
            );

            // With no match, the previous VehicleItem stays selected even though it is no longer
            // in the list.
            if (VehicleList.Any())
            {
                VehicleItem = VehicleList.First();
            }
        }
    }
}
