/*
 * Drives the main ribbon. The constructor binds each ribbon button to a handler, and each handler
 * opens a dialog with a fresh view and view model. Several handlers then broadcast through
 * NavigationMessenger so that other views can refresh or switch database; some broadcast only when
 * the dialog returns true. The Home, Products and Communication groups stay collapsed until a
 * LoginNotification arrives, and are shown only for the Shop access level.
 */
using System;
using System.Linq;
using System.Windows;

using NNViewModel;
using JaldeDor;
using RalleLor.DataModel;
using JaldeDor.Views;
using JaldeDor.Views.UserLogin;
using RalleLor.Appointment;
using RalleLor.Custormer;
using JaldeDor.LoginInfo;
using RalleLor.Custormer.Invoice;
using RalleLor.Vehicle;
using RalleLor.Products.Supplier;
using RalleLor.Staff.Holiday;
using RalleLor.Products.Parts;
using RalleLor.Products.InventoryStock;
using RalleLor.Communication;

using RalleLor.WorkDetail.InProgress;

namespace RalleLor.RibbonMenu
{
	public class RibbonViewModel : ElementViewModel
	{
		/// <summary>
		/// Commands are created once here and never replaced, since their properties have no
		/// setters.
		/// </summary>
		public RibbonViewModel()
		{
			DatabaseCommand = new Command(DatabaseCommandExecute);
			ExitCommand = new Command(ExitCommandExecute);
			UserListCommand = new Command(UserListCommandExecute);
			SelectedDatabaseCommand = new Command(SelectedDatabaseCommandExecute);

			CustomersCommand = new Command(CustomersCommandExecute);
            VehiclesCommand = new Command(VehiclesCommandExecute);
            AppointmentListCommand = new Command(AppointmentListCommandExecute);
			AddAppointmentCommand = new Command(AddAppointmentCommandExecute);
			InvoiceListCommand = new Command(InvoiceListCommandExecute);
			InProgressCommand = new Command(InProgressCommandExecute);
			StaffDetailsCommand = new Command(StaffDetailsCommandExecute);
			HolidaysCommand = new Command(HolidaysCommandExecute);

			SupplierDetailsCommand = new Command(SupplierDetailsCommandExecute);
			PartsCommand = new Command(PartsCommandExecute);
			SesarchPartsCommand = new Command(SesarchPartsCommandExecute);
			InventoryStockCommand = new Command(InventoryStockCommandExecute);

			MobileSettingsCommand = new Command(MobileSettingsCommandExecute);
			FTPSMSCommand = new Command(FTPSMSCommandExecute);

			// Hidden until a login shows them, because their commands need the tables it loads.
			ShowRibbonHome = ShowRibbonProducts = ShowRibbonCommunication = Visibility.Collapsed;

			// Each login resets AccessLevel and all three groups, so a later login below Shop
			// level collapses groups that an earlier Shop login had shown. ShowRibbon is not
			// changed here.
			NavigationMessenger.Register<LoginNotification>(this, n =>
			{
				AccessLevel = n.UserLogin.AccessLevel;
				ShowRibbonHome = n.UserLogin.AccessLevel == AccesLevelEnum.Shop ? Visibility.Visible : Visibility.Collapsed;
				ShowRibbonProducts = n.UserLogin.AccessLevel == AccesLevelEnum.Shop ? Visibility.Visible : Visibility.Collapsed;
				ShowRibbonCommunication = n.UserLogin.AccessLevel == AccesLevelEnum.Shop ? Visibility.Visible : Visibility.Collapsed;
			});
		}

		protected override void Loaded(object sender, RoutedEventArgs e)
		{
		}

		#region Properties

		public Visibility ShowRibbon { get { return GetValue<Visibility>(nameof(ShowRibbon)); } set { SetValue(value, nameof(ShowRibbon)); } }
		public Visibility ShowRibbonHome { get { return GetValue<Visibility>(nameof(ShowRibbonHome)); } set { SetValue(value, nameof(ShowRibbonHome)); } }
		public Visibility ShowRibbonProducts { get { return GetValue<Visibility>(nameof(ShowRibbonProducts)); } set { SetValue(value, nameof(ShowRibbonProducts)); } }
		public Visibility ShowRibbonCommunication { get { return GetValue<Visibility>(nameof(ShowRibbonCommunication)); } set { SetValue(value, nameof(ShowRibbonCommunication)); } }

		#endregion Properties

		#region Commands

		#region DatabaseCommand

		public Command DatabaseCommand { get; }
		/// <summary>
		/// The dialog's result is ignored; the chosen item is read back from its DataContext after
		/// the dialog closes.
		/// </summary>
		private async void DatabaseCommandExecute()
		{
			DatabaseCollectionView dialog = new DatabaseCollectionView();
			await ShowDialogAsync(dialog);

			// A database is announced only when the dialog's DataContext is the collection model,
			// an item is selected (the first one if several are), and Connect returns true. An item
			// that can't be reached is announced to nobody; its message is shown.
			if (dialog.DataContext is DatabaseCollectionViewModel model)
			{
				DatabaseItem item = model.DatabaseTreeList.FirstOrDefault(d => d.IsSelected);
				// Connect and the notification's receivers both run inside this try, so an
				// exception from either is shown in a message box instead of escaping the async
				// void method.
				try
				{
					if (item != null && item.Connect()) NavigationMessenger.Send(new DatabaseSelectionChangedNotification(item));
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, "Database List", MessageBoxButton.OK, MessageBoxImage.Error);
				}
			}
		}

		#endregion DatabaseCommand

		#region UserListCommand

		public Command UserListCommand { get; }
		private async void UserListCommandExecute()
		{
			// The finally block sends UpdateMainViewNotification whether the dialog closed
			// normally or its construction or loading threw.
			try
			{
				AddUserLoginView dialog = new AddUserLoginView();
				// The dialog's model is filled from the current database item before it is shown,
				// so this load is also covered by the catch.
				dialog.DataModel.UpdateView(DataSource.Tables.DatabaseItem);
				await ShowDialogAsync(dialog);
			}
			catch (Exception ex) { MessageBox.Show(ex.Message, "User List", MessageBoxButton.OK, MessageBoxImage.Error); }
			finally { NavigationMessenger.Send(new UpdateMainViewNotification()); }
		}

		#endregion UserListCommand

		#region SelectedDatabaseCommand

		public Command SelectedDatabaseCommand { get; }
		private async void SelectedDatabaseCommandExecute()
		{
			SelectedDatabaseView dialog = new SelectedDatabaseView();
			// ResetDatabaseNotification goes out after the dialog closes, whatever it returned.
			await ShowDialogAsync(dialog, new SelectedDatabaseViewModel());
			NavigationMessenger.Send(new ResetDatabaseNotification());
		}

		#endregion SelectedDatabaseCommand

		#region ExitCommand

		public Command ExitCommand { get; }
		private void ExitCommandExecute()
		{
			// Ends the whole application, not just this view.
			Application.Current.Shutdown();
		}

		#endregion ExitCommand

		#region AppointmentListCommand

		public Command AppointmentListCommand { get; }
		private void AppointmentListCommandExecute()
		{
			// Opens the appointment view as a dialog; its result is ignored and nothing is
			// broadcast.
			ShowDialog(new Appointment.NewAppointmentView(), new Appointment.NewAppointmentViewModel());
		}



		#endregion AppointmentListCommand

		#region AddAppointmentCommand

		public Command AddAppointmentCommand { get; }
		private void AddAppointmentCommandExecute()
		{
			// Only a confirmed add sends a new BookAppointmentView; the view instance itself is
			// the message.
			if (ShowDialog(new Appointment.AddAppointment(), new Appointment.AddAppointmentViewModel()))
			{
				NavigationMessenger.Send(new Appointment.BookAppointmentView());
			}
		}

		#endregion AddAppointmentCommand

		#region CustomersCommand

		public Command CustomersCommand { get; }
		private async void CustomersCommandExecute()
		{
			SelectCustormerViewModel model = new SelectCustormerViewModel();
			// Cancelling the selection skips the detail dialog. On confirmation, model.Wait is
			// awaited before model.Customer is read, so the detail model is built only after that
			// wait completes.
			if (await ShowDialogAsync(new SelectCustormerView(), model))
			{
				await model.Wait();
				await ShowDialogAsync(new CustomerDetailView(), new CustomerDetailViewModel(model.Customer));
			}
		}

		#endregion CustomersCommand

		#region VehiclesCommand

		public Command VehiclesCommand { get; }
		private async void VehiclesCommandExecute()
		{
			SelectVehicleViewModel model = new SelectVehicleViewModel();
			// Same two-step flow as for customers: the detail dialog gets model.VehicleItem only
			// after model.Wait completes.
			if (await ShowDialogAsync(new SelectVehicleView(), model))
			{
				await model.Wait();
				await ShowDialogAsync(new VehicleDetailView(), new VehicleDetailViewModel(model.VehicleItem));
			}
		}

		#endregion VehiclesCommand

		#region InvoiceListCommand

		public Command InvoiceListCommand { get; }
		private async void InvoiceListCommandExecute()
		{
			// The main view is refreshed only when the dialog returns true; a cancelled dialog
			// sends nothing.
			if(await ShowDialogAsync(new InvoiceCollectionView(), new InvoiceCollectionViewModel()))
			{
				NavigationMessenger.Send(new UpdateMainViewNotification());
			}
		}

		#endregion InvoiceListCommand

		#region InProgressCommand

		public Command InProgressCommand { get; }
		private async void InProgressCommandExecute()
		{
			// Same rule: only a true result triggers UpdateMainViewNotification.
			if (await ShowDialogAsync(new WorkInProgressView(), new WorkInProgressViewModel()))
			{
				NavigationMessenger.Send(new UpdateMainViewNotification());
			}
		}

		#endregion InProgressCommand

		#region StaffDetailsCommand

		public Command StaffDetailsCommand { get; }
		private async void StaffDetailsCommandExecute()
		{
			// Staff details never trigger a main-view refresh; the dialog's result is discarded.
			await ShowDialogAsync(new Staff.StaffDetailView(), new Staff.StaffDetailViewModel());
		}

		#endregion StaffDetailsCommand

		#region HolidaysCommand

		public Command HolidaysCommand { get; }
		private async void HolidaysCommandExecute()
		{
			// Holidays are shown the same way, with the result discarded.
			await ShowDialogAsync(new HolidayView(), new HolidayViewModel());
		}

		#endregion HolidaysCommand

		#region SupplierListCommand

		public Command SupplierDetailsCommand { get; }
		private async void SupplierDetailsCommandExecute()
		{
			// The supplier dialog saves through its own commands; here a true result only
			// refreshes the main view.
			if (await ShowDialogAsync(new SupplierView(), new SupplierViewModel()))
			{
				NavigationMessenger.Send(new UpdateMainViewNotification());
			}
		}

		#endregion SupplierListCommand

		#region PartsCommand

		public Command PartsCommand { get; }
		private async void PartsCommandExecute()
		{
			// Parts follow the supplier pattern: a true result refreshes the main view.
			if (await ShowDialogAsync(new PartsView(), new PartsViewModel()))
			{
				NavigationMessenger.Send(new UpdateMainViewNotification());
			}
		}

		#endregion PartsCommand

		#region SesarchPartsCommand

		public Command SesarchPartsCommand { get; }
		private async void SesarchPartsCommandExecute()
		{
			// Searching stock opens its own dialog and broadcasts nothing afterwards.
			await ShowDialogAsync(new SearchStockView(), new SearchStockViewModel());
		}

		#endregion SesarchPartsCommand

		#region InventoryStockCommand

		public Command InventoryStockCommand { get; }
		private async void InventoryStockCommandExecute()
		{
			// Inventory stock is shown as a dialog with its result ignored.
			await ShowDialogAsync(new InventoryStockView(), new InventoryStockViewModel());
		}

		#endregion InventoryStockCommand
		#region MobileSettingsCommand

		public Command MobileSettingsCommand { get; }
		private async void MobileSettingsCommandExecute()
		{
			// The mobile settings button opens the FTPServer dialog with a new FTPServerViewModel.
			await ShowDialogAsync(new FTPServer(), new FTPServerViewModel());
		}

		#endregion MobileSettingsCommand

		#region SMSCommand

		public Command FTPSMSCommand { get; }
		private async void FTPSMSCommandExecute()
		{
			// The SMS button opens FTPMobileSMS; as with the other settings dialog, nothing is
			// sent when it closes.
			await ShowDialogAsync(new FTPMobileSMS(), new FTPMobileSMSViewModel());
		}

		#endregion SMSCommand

		#endregion Commands
	}
}
