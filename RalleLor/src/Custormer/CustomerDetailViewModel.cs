/*
 * Edits one customer record in a window and manages that customer's vehicles.
 * CustomerDetailViewModel keeps the record in _customer. UpdateCustomer copies its fields into
 * bindable properties when the element loads, and GetNewValue copies them back before a save or
 * delete. On each idle tick the properties are compared with _customer to set IsDirty.
 * CustomerVehicles lists the vehicles whose CustomerRef matches the customer, adds new ones
 * through a vehicle dialog, and detaches removed ones by blanking their CustomerRef. Each
 * CustomerVehicleItem wraps one vehicle and hands its remove request back to CustomerVehicles
 * through the RemoveItem delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using NNViewModel;
using RalleLor.DataModel;
using RalleLor.Vehicle;

namespace RalleLor.Custormer
{
  public class CustomerDetailViewModel : ElementViewModel, ICustomer
  {
    #region Methods

    /// <summary>
    /// The other constructors chain here first, so Vehicles and the remove command always exist and
    /// _customer is never null, even before a specific record replaces it.
    /// </summary>
    public CustomerDetailViewModel()
    {
      _customer             = new CustomerDetailDto();
      Vehicles              = new CustomerVehicles();
      RemoveCustomerCommand = new Command(RemoveCustomerCommandExecute);
    }
    public CustomerDetailViewModel(CustomerDetailDto customer) : this()
    {
      _customer = customer;
    }
    public CustomerDetailViewModel(string customerRef):this()
    {
      // The lookup runs over the table's loaded items by exact CustomerRef. An unknown reference
      // gives a blank record rather than null.
      _customer = DataSource.Tables.Customers.Items.FirstOrDefault ( x => x.CustomerRef == customerRef) ?? new CustomerDetailDto();
    }

    /// <summary>
    /// The constructors only set _customer. The bindable properties and the vehicle list are first
    /// filled from it here.
    /// </summary>
    protected override void Loaded(object sender, RoutedEventArgs e)
    {
      UpdateCustomer();
    }

    protected override void OnIdle ( object sender, EventArgs e )
    {
      base.OnIdle ( sender, e );
      IsDirty = CustomerChanged();
    }

    /// <summary>
    /// Edits are written back only when every required field is filled.
    /// </summary>
    protected override async void ApplyExecute(object parameter)
    {
      // Nothing is stored, and the window stays open unapplied, unless all required fields are
      // filled.
      if (CheckCustomerDetails())
      {
        // GetNewValue first writes the edited properties into _customer. The ID returned by the
        // table is then stored on that same object.
        _customer.ID = await DataSource.Tables.Customers.SetItem(GetNewValue());

        // CustomerRef is still the value shown in the form, so an empty one marks a customer that
        // had no reference. Such a record is replaced by the row re-read from the table by ID.
        if (string.IsNullOrEmpty(CustomerRef))
        {
         _customer = await DataSource.Tables.Customers.GetItem( _customer.ID );
          
        }
        // Re-copying from _customer makes CustomerChanged report no difference afterwards, and it
        // reloads the vehicles for the stored reference before the base apply runs.
        UpdateCustomer();
        base.ApplyExecute ( parameter );
      }
    }

    public Command RemoveCustomerCommand { get; private set; }

    private void RemoveCustomerCommandExecute(object param)
    {
      if (MessageBox.Show(System.Windows.Application.Current.MainWindow, "Do you want to remove " + _customer.ToString(),"Customer Details",MessageBoxButton.YesNo ,  MessageBoxImage.Hand) == MessageBoxResult.No ) return;

      // Remove shrinks VehicleList, so First is taken again on each pass until it is empty. Remove
      // asks no question, so there is no prompt per vehicle here; the vehicles stay in their table
      // with a blank CustomerRef.
      while ( Vehicles.VehicleList.Count > 0)
      {
        Vehicles.Remove( Vehicles.VehicleList.First());
      }
      // GetNewValue copies the current, possibly unapplied, edits into _customer before it is
      // passed for deletion.
      DataSource.Tables.Customers.DeleteItem( GetNewValue());
      Close();

    }

    /// <summary>
    /// Only FirstName, Surname, Address, PostCode and Mobile are required. For example, an empty
    /// Surname and an empty Mobile produce a two-line message and a false result.
    /// </summary>
    bool CheckCustomerDetails()
    {
      StringBuilder sb = new StringBuilder(string.Empty);
      if (string.IsNullOrEmpty(FirstName)) { sb.Append("Invalid Firstname \n"); }
      if (string.IsNullOrEmpty(Surname))   { sb.Append("Invalid Surname \n"); }
      if (string.IsNullOrEmpty(Address))   { sb.Append("Invalid Address \n"); }
      if (string.IsNullOrEmpty(PostCode))  { sb.Append("Invalid PostCode \n"); }
      if (string.IsNullOrEmpty(Mobile))    { sb.Append("Invalid Mobile \n"); }

      if (sb.Length > 0)
      {
        MessageBox.Show(sb.ToString(), "Customer Details not complete", MessageBoxButton.OK, MessageBoxImage.Hand);
      }
      return (sb.Length == 0);
    }

    /// <summary>
    /// Update this element UI with the Customer
    /// </summary>
    void UpdateCustomer()
    {
      // Each property is set to an empty string rather than null, because CustomerChanged calls
      // Equals on these properties.
      CustomerRef   = _customer.CustomerRef ?? string.Empty;
      FirstName     = _customer.FirstName ?? string.Empty;
      Surname       = _customer?.Surname ?? string.Empty ;
      Address       = _customer.Address ?? string.Empty ;
      PostCode      = _customer.PostCode ?? string.Empty ;
      Telephone     = _customer.Telephone ?? string.Empty ;
      Fax           = _customer.Fax ?? string.Empty;
      WorkPhone     = _customer.WorkPhone ?? string.Empty ;
      Mobile        = _customer.Mobile ?? string.Empty ;
      ContactName   = _customer.ContactName ?? string.Empty ;
      E_Mail        = _customer.E_Mail ?? string.Empty ;
      // The vehicle list and the add command follow this customer's reference from here on.
      Vehicles.Initialize(_customer);
    }
    /// <summary>
    /// Fill current edited Customer with updated values
    /// </summary>
    public CustomerDetailDto GetNewValue()
    {
      // The edits go into the held _customer instance itself, so the returned object is the one
      // this model keeps editing.
      _customer.CustomerRef   = CustomerRef;
      _customer.FirstName     = FirstName;
      _customer.Surname       = Surname;
      _customer.Address       = Address;
      _customer.PostCode      = PostCode;
      _customer.Telephone     = Telephone;
      _customer.Fax           = Fax;
      _customer.WorkPhone     = WorkPhone;
      _customer.Mobile        = Mobile;
      _customer.ContactName   = ContactName;
      _customer.E_Mail        = E_Mail;
      return _customer;
    }

    /// <summary>
    /// Check if selected Custormer has changed
    /// </summary>
    private bool CustomerChanged()
    {
      // updates to the customer 
      if ( _customer == null || Element == null) return false;

      // SelectCustormerView  do not require an apply
      if (Element.GetType() == typeof(SelectCustormerView)) return true;

      // These are ordinal, case-sensitive comparisons, so changing "smith" to "Smith" counts as a
      // change. A difference in any one of the eleven fields marks the record dirty.
      return !CustomerRef.Equals(_customer.CustomerRef) ||
             !FirstName.Equals(_customer.FirstName) ||
             !Surname.Equals(_customer.Surname) ||
             !Address.Equals(_customer.Address) ||
             !PostCode.Equals(_customer.PostCode) ||
             !Telephone.Equals(_customer.Telephone) ||
             !Fax.Equals(_customer.Fax) ||
             !WorkPhone.Equals(_customer.WorkPhone) ||
             !Mobile.Equals(_customer.Mobile) ||
             !ContactName.Equals(_customer.ContactName) ||
             !E_Mail.Equals(_customer.E_Mail) ;
    }
    #endregion

    /// <summary>
    /// This record is shared with Vehicles through Initialize. It is swapped for the re-read row
    /// after a record without a reference is applied.
    /// </summary>
    private CustomerDetailDto _customer;

  #region Properties

    public CustomerVehicles Vehicles { get => GetValue<CustomerVehicles>(); set => SetValue(value); }

    /// <summary>
    /// unique reference id against the customer
    /// </summary>
    public string CustomerRef { get => GetValue<string>();  set => SetValue(value); }

    public string FirstName { get => GetValue<string>();  set => SetValue(value); }

    public string Surname { get => GetValue<string>();  set => SetValue(value); }

    public string Address  { get => GetValue<string>();  set => SetValue(value); }

    public string PostCode  { get => GetValue<string>();  set => SetValue(value); }

    /// <summary>
    /// the Home Telephone number 
    /// </summary>
    public string Telephone { get => GetValue<string>();  set => SetValue(value); }

    public string Fax  { get => GetValue<string>();  set => SetValue(value); }

    public string WorkPhone { get => GetValue<string>();  set => SetValue(value); }

    public string Mobile { get => GetValue<string>();  set => SetValue(value); }

    public string ContactName { get => GetValue<string>();  set => SetValue(value); }

    public string E_Mail { get => GetValue<string>();  set => SetValue(value); }

    #endregion
  }

  /// ////////////////////////////////////////////////////////////
  /// // Manage a customer's Vehicles
  /// ////////////////////////////////////////////////////////////
  /// <summary>
  /// Manage a customer attached vehicles
  /// </summary>
  public class CustomerVehicles : ViewModel
  {
    #region Methods
    public CustomerVehicles()
    {
      AddVehicleCommand = new Command(AddVehicleCommandExecute, AddVehicleCommandCanExecute);
    }

    /// <summary>
    /// Until Initialize has loaded the vehicles, the add command's state is not re-queried.
    /// </summary>
    protected override void OnIdle(object sender, EventArgs e)
    {
      if ( _vehicles == null) return;
      AddVehicleCommand.RaiseCanExecute();
    }

    #endregion

     #region  Properties
    public Command AddVehicleCommand { get; private set; }
    /// <summary>
    /// A customer with an empty CustomerRef, or none at all, can't have vehicles added.
    /// </summary>
    bool AddVehicleCommandCanExecute(object param) { return !string.IsNullOrEmpty(_customer?.CustomerRef); }
      
    /// <summary>
    /// command to add vehicle to selected customer
    /// </summary>
    /// <param name="param"></param>
    private async void AddVehicleCommandExecute ( object param )
    {
      // The dialog model is built from the customer record. The returned details are added to the
      // list only when the dialog returns true; this method writes nothing to the vehicle table
      // itself.
      var model = new VehicleDetailViewModel(_customer);

      if (await ShowDialogAsync( new VehicleDetailView(), model))
      {
        // fill added values
        var value = model.NewVehicleDetails();
        VehicleList.Add(new CustomerVehicleItem( value ) { RemoveItem = RemoveItem });
      }
    }     
     #endregion

    #region fields

    /// <summary>
    /// An ObservableCollection lets the view follow the adds, removes and clears.
    /// </summary>
    public IList<CustomerVehicleItem> VehicleList { get; } = new System.Collections.ObjectModel.ObservableCollection<CustomerVehicleItem>();

    private CustomerDetailDto _customer;
    private IEnumerable<VehicleDetailDto> _vehicles;

    #endregion
    #region Properties

    public string RegNumber { get => GetValue<string>();  set => SetValue(value); }
    public CustomerVehicleItem Vehicle { get => GetValue<CustomerVehicleItem>();  set => SetValue(value); }

    public string VehicleRef => Vehicle?.Vehicle?.VehicleRef ?? string.Empty;
    
    #endregion
    #region Methods

    public void Initialize ( CustomerDetailDto customer )
    {
      _customer = customer;
      // An empty reference gives an empty list, so a new customer shows no vehicles.
      _vehicles = DataSource.Tables.Vehicles.GetCustemerVehicle(_customer.CustomerRef);

      // The list is cleared first, so re-initializing after an apply doesn't duplicate rows.
      VehicleList.Clear();
      foreach (var vehicle in _vehicles.Where(x => x.CustomerRef.Equals(_customer.CustomerRef)))
        VehicleList.Add(new CustomerVehicleItem(vehicle) { RemoveItem = RemoveItem });
    }

    private void RemoveItem(CustomerVehicleItem item)
    {
      // Only this delegate path asks the user first. The Remove method called directly skips the
      // question.
      if (MessageBoxResult.No == MessageBox.Show( $"Do you want to remove \n Reg Number {item.Vehicle.RegNumber}", "Customer Vehicle", MessageBoxButton.YesNo, MessageBoxImage.Asterisk)) return;

      Remove( item );
    }

    public void Remove(CustomerVehicleItem item)
    {
      // remove from element
      VehicleList.Remove(item);

      // remove from data object
      item.Vehicle.CustomerRef = string.Empty;
      // The vehicle row is kept and written back with an empty CustomerRef rather than deleted.
      DataSource.Tables.Vehicles.SetItem(item.Vehicle);
    }


    #endregion
    }

  /// <summary>
  /// Wraps one vehicle for the list. Removal is delegated through RemoveItem, which the creator
  /// sets.
  /// </summary>
  public class CustomerVehicleItem : ViewModel
  {
    public CustomerVehicleItem ( VehicleDetailDto vehicle )
    {
      Vehicle       = vehicle;
      OpenCommand   = new Command(OpenCommandExecute);
      RemoveCommand = new Command(RemoveCommandExecute);
    }
    protected override void OnIdle ( object sender, EventArgs e ) {}

    /// <summary>
    /// Open selected vehicle
    /// </summary>
    public Command OpenCommand { get; }
   private async void OpenCommandExecute ( object parameter )
   { 
      // The dialog edits this vehicle. On a true result, Vehicle is replaced with the details the
      // dialog model returns.
      var model = new VehicleDetailViewModel(Vehicle);
      
      if (await ShowDialogAsync( new VehicleDetailView(), model))
      {
        // fill added values
        Vehicle = model.NewVehicleDetails();
      }
   }

   public Command RemoveCommand { get; }
   public void RemoveCommandExecute ( object param ) 
   {
    // With no RemoveItem set, the command does nothing.
    RemoveItem?.Invoke(this);
   }

   /// <summary>
   /// Action when command is invoked
   /// </summary>
   public Action<CustomerVehicleItem> RemoveItem { get; set; }

   public VehicleDetailDto Vehicle { get => GetValue<VehicleDetailDto>();  private set => SetValue(value); }
  }
}
