/*
 * Lists the suppliers in the SupplierDetail table and lets the user add, edit, remove and save
 * them. SupplierViewModel wraps each stored record in a SupplierItemViewModel, in name order. Each
 * item copies its record's fields into bindable properties, reports whether they differ from the
 * record, and writes them back on request. On every idle tick, the selected item's change check
 * sets IsDirty. The apply and remove commands first write the item's edits into the record, then
 * save or delete it through the table.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

using NNViewModel;
using RalleLor.DataModel;

namespace RalleLor.Products.Supplier
{
	/// <summary>
	/// Wraps one ISupplier and keeps that instance, so NewValue writes edits back into the same
	/// object the constructor received.
	/// </summary>
	public class SupplierItemViewModel:ViewModel,ISupplier
	{
		private ISupplier _supplier;
                
        public SupplierItemViewModel(ISupplier supplier)
		{
			this.SetValues(supplier);
		}

		protected override void OnIdle(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Compares each of the eleven fields with the wrapped record and reports true on the first
		/// difference. Until SetValues has finished, it returns false because the record is still
		/// null.
		/// </summary>
		public Boolean HasChanged()
		{
			if (_supplier == null) return false;

			return !this.SupplierName.Equals(_supplier.SupplierName) ||
				!this.AccountNumber.Equals(_supplier.AccountNumber) ||
				!this.ContactName1.Equals(_supplier.ContactName1) ||
				!this.ContactName2.Equals(_supplier.ContactName2) ||
				!this.Address.Equals(_supplier.Address) ||
				!this.PostCode.Equals(_supplier.PostCode) ||
				!this.Telephone.Equals(_supplier.Telephone) ||
				!this.Fax.Equals(_supplier.Fax) ||
				!this.WorkPhone.Equals(_supplier.WorkPhone) ||
				!this.Mobile.Equals(_supplier.Mobile) ||
				!this.E_Mail.Equals(_supplier.E_Mail);
		}

		/// <summary>
		/// Copies the edited fields into the wrapped record and returns that same record, so
		/// HasChanged reports false afterwards. Callers cast the result to SupplierDetailDto before
		/// saving or deleting it.
		/// </summary>
		public ISupplier NewValue()
		{
			_supplier.SupplierName = this.SupplierName;
			_supplier.AccountNumber = this.AccountNumber;
			_supplier.ContactName1 = this.ContactName1;
			_supplier.ContactName2 = this.ContactName2;
			_supplier.Address = this.Address;
			_supplier.PostCode = this.PostCode;
			_supplier.Telephone = this.Telephone;
			_supplier.Fax = this.Fax;
			_supplier.WorkPhone = this.WorkPhone;
			_supplier.Mobile = this.Mobile;
			_supplier.E_Mail = this.E_Mail;
			return _supplier;
		}

        /// <summary>
        /// The record is cleared first and set last, so any change check that runs while the
        /// setters fire sees no record and reports no change.
        /// </summary>
        private void SetValues(ISupplier supplier)
		{
			_supplier = null;
			this.SupplierName = supplier.SupplierName;
			this.AccountNumber = supplier.AccountNumber;
			this.ContactName1 = supplier.ContactName1;
			this.ContactName2 = supplier.ContactName2;
			this.Address = supplier.Address;
			this.PostCode = supplier.PostCode;
			this.Telephone = supplier.Telephone;
			this.Fax = supplier.Fax;
			this.WorkPhone = supplier.WorkPhone;
			this.Mobile = supplier.Mobile;
			this.E_Mail = supplier.E_Mail;
			_supplier = supplier;
		}

		#region Properties
		public String SupplierName { get { return this.GetValue<String>(nameof(SupplierName)); } set { this.SetValue(value, nameof(SupplierName)); } }
		public String AccountNumber { get { return this.GetValue<String>(nameof(AccountNumber)); } set { this.SetValue(value, nameof(AccountNumber)); } }
		public String ContactName1 { get { return this.GetValue<String>(nameof(ContactName1)); } set { this.SetValue(value, nameof(ContactName1)); } }
		public String ContactName2 { get { return this.GetValue<String>(nameof(ContactName2)); } set { this.SetValue(value, nameof(ContactName2)); } }
		public String Address { get { return this.GetValue<String>(nameof(Address)); } set { this.SetValue(value, nameof(Address)); } }
		public String PostCode { get { return this.GetValue<String>(nameof(PostCode)); } set { this.SetValue(value, nameof(PostCode)); } }
		public String Telephone { get { return this.GetValue<String>(nameof(Telephone)); } set { this.SetValue(value, nameof(Telephone)); } }
		public String Fax { get { return this.GetValue<String>(nameof(Fax)); } set { this.SetValue(value, nameof(Fax)); } }
		public String WorkPhone { get { return this.GetValue<String>(nameof(WorkPhone)); } set { this.SetValue(value, nameof(WorkPhone)); } }
		public String Mobile { get { return this.GetValue<String>(nameof(Mobile)); } set { this.SetValue(value, nameof(Mobile)); } }
		public String E_Mail { get { return this.GetValue<String>(nameof(E_Mail)); } set { this.SetValue(value, nameof(E_Mail)); } }
		#endregion Properties
	}

	/// <summary>
	/// Default ISupplier with every field initialised to an empty string. The DisplayName
	/// attributes give readable labels to any UI that reads them.
	/// </summary>
	public class SupplierItem : ISupplier
	{
		[System.ComponentModel.DisplayName("Supplier Name")]
		public String SupplierName { get; set; } = string.Empty;
		[System.ComponentModel.DisplayName("Account Number")]
		public String AccountNumber { get; set; } = string.Empty;
		[System.ComponentModel.DisplayName("Contact Name 1")]
		public String ContactName1 { get; set; } = string.Empty;
		[System.ComponentModel.DisplayName("Contact Name 2")]
		public String ContactName2 { get; set; } = string.Empty;
		[System.ComponentModel.DisplayName("Address")]
		public String Address { get; set; } = string.Empty;
		[System.ComponentModel.DisplayName("Postcode")]
		public String PostCode { get; set; } = string.Empty;
		[System.ComponentModel.DisplayName("Telephone")]
		public String Telephone { get; set; } = string.Empty;
		[System.ComponentModel.DisplayName("Fax")]
		public String Fax { get; set; } = string.Empty;
		[System.ComponentModel.DisplayName("Work Phone")]
		public String WorkPhone { get; set; } = string.Empty;
		[System.ComponentModel.DisplayName("Mobile")]
		public String Mobile { get; set; } = string.Empty;
		[System.ComponentModel.DisplayName("E Mail")]
		public String E_Mail { get; set; } = string.Empty;
	}

	public class SupplierViewModel : ElementViewModel
	{
		public SupplierViewModel()
		{
			SupplierList = new ObservableCollection<SupplierItemViewModel>();
			RemoveCommand = new Command(RemoveCommandExecute);
			AddCommand = new Command(AddCommandExecute);
		}

		protected override void Loaded(object sender, RoutedEventArgs e)
		{
			// Wraps each stored supplier in ascending SupplierName order.
			foreach (ISupplier i in DataSource.Tables.SupplierDetail.Items.OrderBy(s => s.SupplierName))
			{
				SupplierList.Add(new SupplierItemViewModel(i));
			}
		}

		protected override void OnIdle(object sender, EventArgs e)
		{
			base.OnIdle(sender, e);
			// IsDirty follows the selected item's unsaved edits. With nothing selected, it keeps
			// its last value.
			if (this.SelectedSupplier != null) this.IsDirty = this.SelectedSupplier.HasChanged();
		}
		protected override bool PropertyHasChanged([System.Runtime.CompilerServices.CallerMemberName] String propertyName = "")
		{
			if(base.PropertyHasChanged(propertyName))
			{
				// Keeps SupplierName in step with the selection; clearing the selection sets it to
				// null.
				if(propertyName == "SelectedSupplier")
				{
					this.SupplierName = SelectedSupplier?.SupplierName;
				}
				return true;
			}
			return false;
		}

		#region RemoveCommand

		public Command RemoveCommand { get; }
		private void RemoveCommandExecute(Object parameter)
		{
			// Calling NewValue writes any pending edits into the record first. Anything that is
			// not an item wrapping a SupplierDetailDto is ignored.
			SupplierItemViewModel vm = parameter as SupplierItemViewModel;
			SupplierDetailDto supplier = vm?.NewValue() as SupplierDetailDto;
			if (supplier != null)
			{
				if (MessageBox.Show(Win, "Do you want to remove \r\n'" + supplier.SupplierName + "'", "Remove Supplier", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
				{
					// The index is taken before Remove so that the neighbour sliding into this
					// position can be selected next.
					int idx = this.SupplierList.IndexOf(vm);
					this.SupplierList.Remove(vm);
					DataSource.Tables.SupplierDetail.DeleteItem(supplier);
					// Example: removing index 2 of 3 leaves 2 items, so idx is clamped to 1 and
					// that item is selected. Removing the only item clamps idx to -1, and the
					// selection is left as it is.
					if (idx >= this.SupplierList.Count) idx = this.SupplierList.Count - 1;
					if (idx >= 0 && this.SupplierList.Count > 0) this.SelectedSupplier = this.SupplierList[idx];
				}
			}
		}

		#endregion RemoveCommand

		#region AddSupplierCommand

		public Command AddCommand { get; }
		private async void AddCommandExecute()
		{
			AddSupplierViewModel model = new AddSupplierViewModel();
			if (this.ShowDialog(new AddSupplierView(), model))
			{
				// An existing supplier counts as a match when the names agree ignoring case and
				// surrounding spaces, e.g. ' Brake Co ' matches 'brake co'. The match is selected
				// and nothing new is stored.
				SupplierItemViewModel siv = this.SupplierList.FirstOrDefault(s => s.SupplierName.ToLower().Trim().Equals(model.SupplierName.ToLower().Trim()));
				if (siv != null)
				{
					this.SelectedSupplier = siv;
					return;
				}
				// The new record carries only the name; SetItem's result is stored as its ID
				// before the record is wrapped.
				SupplierDetailDto dto = new SupplierDetailDto() { SupplierName = model.SupplierName };
				dto.ID = await DataSource.Tables.SupplierDetail.SetItem(dto);

				// Appended at the end rather than in name order, then selected.
				this.SupplierList.Add(new SupplierItemViewModel(dto));
				this.SelectedSupplier = this.SupplierList.Last();
			}
		}

		#endregion AddSupplierCommand

		protected override async void ApplyExecute(Object parameter)
		{
			// NewValue copies the selected item's edits into its record, which is saved only if it
			// is a SupplierDetailDto. base.ApplyExecute runs in every case, after any save is
			// awaited.
			SupplierDetailDto dto = SelectedSupplier?.NewValue() as SupplierDetailDto;
			if (dto != null)
			{
				await DataSource.Tables.SupplierDetail.SetItem(dto);
			}
			base.ApplyExecute(parameter);
		}

		#region Properties
		public IList<SupplierItemViewModel> SupplierList { get { return this.GetValue<IList<SupplierItemViewModel>>(); } set { this.SetValue(value); } }
		public SupplierItemViewModel SelectedSupplier { get { return this.GetValue<SupplierItemViewModel>(); } set { this.SetValue(value); } }
		public Int32 SelectedSupplierIndex { get { return this.GetValue<Int32>(); } set { this.SetValue(value); } }
		public String SupplierName { get { return this.GetValue<String>(); } set { this.SetValue(value); } }
		#endregion Properties
	}
}
