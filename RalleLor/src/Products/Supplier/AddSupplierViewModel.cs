/*
 * Collects a supplier name in a dialog. Closing is allowed only once the name is non-empty, and
 * closing flags the data as applied.
 */
using System;
using System.Windows;

using NNViewModel;

namespace RalleLor.Products.Supplier
{
	class AddSupplierViewModel:ElementViewModel
	{
		protected override void Loaded(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Re-queries both commands on each idle tick so that their buttons follow the typed name.
		/// </summary>
		protected override void OnIdle(object sender, EventArgs e)
		{
			this.ApplyCommand.RaiseCanExecute();
			CloseCommand.RaiseCanExecute();
			base.OnIdle(sender, e);
		}

		protected override bool CloseCanExecute(object parameter)
		{
			return !String.IsNullOrEmpty(this.SupplierName);
		}

		public override void CloseExecute(object parameter)
		{
			this.DataApplied = true;
			base.CloseExecute(parameter);
		}

		#region Properties

		public String SupplierName { get { return this.GetValue<String>(); } set { this.SetValue(value); } }

		#endregion Properties

	}
}
