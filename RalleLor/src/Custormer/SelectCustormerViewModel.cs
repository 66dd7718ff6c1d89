/*
 * Lets the user find and pick a customer. Loaded caches every customer in _customers and shows
 * them in CustomerList. Any change to a search field rebuilds CustomerList from that cache, sorted
 * by ContactName, and selects the first match. Selecting a Customer fills Name and a
 * comma-separated RegNumber summary. New customers come from a detail dialog, and SelectCustomer
 * picks one by reference, loading the cache first if needed. Apply is enabled while the selected
 * customer has a reference.
 */
namespace RalleLor.Custormer
{
    using RalleLor.DataModel;
    using NNViewModel;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows;

    public class SelectCustormerViewModel : ElementViewModel
    {
        /// <summary>
        /// The full customer list. Searches filter this cache rather than CustomerList, so
        /// narrowing one field does not drop rows that a later, wider search needs.
        /// </summary>
        private IEnumerable<CustomerDetailDto> _customers;

        public SelectCustormerViewModel()
        {
            this.Customer = new CustomerDetailDto();
            this.Vehicles = new CustomerVehicles();
            this.AddCustomerCommand = new Command(this.AddCustomerCommandExecute);
        }

        protected override void OnIdle(object sender, System.EventArgs e)
        {
            base.OnIdle(sender, e);

            this.IsDirty = !string.IsNullOrEmpty(this.Customer?.CustomerRef);
        }

        protected override async void Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this._customers = await DataSource.Tables.Customers.GetItems();
            this.CustomerList = new ObservableCollection<CustomerDetailDto>(this._customers);
        }

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName))
                return false;

            switch (propertyName)
            {
                case nameof(this.Customer):
                    this.UpdateCustomer(this.Customer);
                    break;

                case nameof(this.SearchPostCode):
                case nameof(this.SearchFirstname):
                case nameof(this.SearchSurename):
                case nameof(this.SearchMobile):
                    // Every search rebuilds a new collection from the whole cache. An empty search
                    // field matches every customer.
                    this.CustomerList = new ObservableCollection<CustomerDetailDto>(this._customers
                        .Where
                            (
                                x =>
                                {
                                    bool isPostCode = string.IsNullOrEmpty(this.SearchPostCode);
                                    bool isFirstName = string.IsNullOrEmpty(this.SearchFirstname);
                                    bool isSurName = string.IsNullOrEmpty(this.SearchSurename);
                                    bool isMobile = string.IsNullOrEmpty(this.SearchMobile);

                                    // A null customer field makes the lifted comparison false, so
                                    // that customer fails the field. So does a value shorter than
                                    // the search text. Postcodes are compared without spaces.
                                    if (!isPostCode && x.PostCode != null)
                                        isPostCode = x.PostCode.Replace(" ", "").ToUpper().StartsWith(this.SearchPostCode.Replace(" ", "").ToUpper(), System.StringComparison.Ordinal);

                                    // Case-insensitive prefix match: "jo" matches "John", but it
                                    // does not match "Jo" when the search is "john".
                                    if (!isFirstName && (x.FirstName?.Length >= this.SearchFirstname?.Length))
                                        isFirstName = x.FirstName.Substring(0, this.SearchFirstname.Length).ToUpper() == this.SearchFirstname.ToUpper();

                                    if (!isSurName && (x.Surname?.Length >= this.SearchSurename?.Length))
                                        isSurName = x.Surname.Substring(0, this.SearchSurename.Length).ToUpper() == this.SearchSurename.ToUpper();

                                    if (!isMobile && (x.Mobile?.Length >= this.SearchMobile?.Length))
                                        isMobile = x.Mobile.Substring(0, this.SearchMobile.Length).ToUpper() == this.SearchMobile.ToUpper();

                                    return isPostCode && isFirstName && isSurName && isMobile;
                                }
                            )
                        .OrderBy(x => x.ContactName));

                    // When nothing matches, the previous Customer stays selected.
                    if (this.CustomerList.Any())
                        this.Customer = this.CustomerList.First();

                    break;
            }

            return true;
        }

        protected override async void ApplyExecute(object parameter)
        {
            base.ApplyExecute(parameter);
        }

        public Command AddCustomerCommand { get; }

        private async void AddCustomerCommandExecute(object param)
        {
            var viewModel = new CustomerDetailViewModel();

            if (await this.ShowDialogAsync(new CustomerDetailView(), viewModel))
            {
                var customer = viewModel.GetNewValue();

                // The new customer goes to the top of the list. Setting Customer then runs
                // UpdateCustomer through PropertyHasChanged.
                this.CustomerList.Insert(0, customer);

                this.Customer = customer;
            }
        }

        /// <summary>
        /// Returns early when this reference is already selected. It loads the cache when Loaded
        /// has not done so, and selects null when no customer has the reference.
        /// </summary>
        public async Task SelectCustomer(string customerRef)
        {
            if (this.Customer?.CustomerRef.Equals(customerRef) == true)
                return;

            if (this._customers == null)
            {
                this._customers = await DataSource.Tables.Customers.GetItems();
                this.CustomerList = new ObservableCollection<CustomerDetailDto>(this._customers);
            }
            this.Customer = this._customers.FirstOrDefault(x => x.CustomerRef.Equals(customerRef));
        }

        /// <summary>
        /// Builds the RegNumber summary. For example, "AB12, CD34, " trims to "AB12, CD34," and
        /// then to "AB12, CD34". A customer with no vehicles yields an empty string.
        /// </summary>
        private void UpdateCustomer(CustomerDetailDto customer)
        {
            this.Name = customer?.ToString();
            this.RegNumber = string.Empty;

            foreach (var vehicle in DataSource.Tables.Vehicles.GetCustemerVehicle(customer?.CustomerRef))
            {
                this.RegNumber += vehicle.RegNumber + ", ";
            }

            this.RegNumber = this.RegNumber.Trim().Trim(',');
        }

        /// <summary>
        /// Searches replace this collection rather than editing it, so bound views receive a new
        /// instance.
        /// </summary>
        public ObservableCollection<CustomerDetailDto> CustomerList { get => GetValue<ObservableCollection<CustomerDetailDto>>(); set => SetValue(value); }
        public CustomerDetailDto Customer { get => GetValue<CustomerDetailDto>(); set => SetValue(value); }
        public CustomerVehicles Vehicles { get => GetValue<CustomerVehicles>(); set => SetValue(value); }

        public string SearchFirstname { get => GetValue<string>(); set => SetValue(value); }
        public string SearchSurename { get => GetValue<string>(); set => SetValue(value); }
        public string SearchPostCode { get => GetValue<string>(); set => SetValue(value); }
        public string SearchMobile { get => GetValue<string>(); set => SetValue(value); }

        public string Name { get => GetValue<string>(); set => SetValue(value); }
        public string RegNumber { get => GetValue<string>(); set => SetValue(value); }
    }
}
