/*
 * Edits a single invoice inside a dialog. Update copies an InvoiceDto into bindable properties,
 * loads its work-detail lines padded to twelve rows, looks up a linked appointment and computes
 * the totals. Loaded builds a skin editor for the invoice sheet and grants rights by access level.
 * OnIdle refreshes the Paid label and IsDirty. ApplyExecute writes the properties back into the
 * same DTO and saves it, removes the linked appointment once the invoice is paid, then reloads.
 * While _invoice is null, PropertyHasChanged skips its side effects, and Update relies on this.
 */
namespace RalleLor.Custormer.Invoice
{
    using RalleLor.DataModel;
    using CynoRel;
    using CynoRel.Editor;
    using NNViewModel;
    using NNViewModel.Converters;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using JaldeDor.LoginInfo;

    public class InvoiceViewModel : ElementViewModel, IInvoiceItem
    {
        /// <summary>
        /// The DTO being edited. It is null while Update copies fields, which stops
        /// PropertyHasChanged from reacting to them. NewInvoice writes into this same object.
        /// </summary>
        private InvoiceDto _invoice;
        private const string SHEET = "InvoiceSheet";

        /// <summary>
        /// The appointment found for this invoice during UpdateWorkDetails. It is set to null after
        /// being deleted on apply, so a second apply does not delete it again.
        /// </summary>
        private BookAppointmentDto _bookAppointment;

        public SkinEditorViewModel EditorContext { get => GetValue<SkinEditorViewModel>(); set => SetValue(value); }
        public IList<IImageItem> ImageList { get => GetValue<IList<IImageItem>>(); set => SetValue(value); }

        /// <summary>
        /// Holds the invoice's real lines followed by blank rows up to twelve in total.
        /// </summary>
        public IList<WorkDetailDto> WorkDetails { get; } = new ObservableCollection<WorkDetailDto>();
        /// <summary>
        /// Either "Paid" or "Due", set in OnIdle.
        /// </summary>
        public string Paid { get => GetValue<string>(); set => SetValue(value); }
        public bool InvoiceNotPaid { get => GetValue<bool>(); set => SetValue(value); }
        public bool InvoicePaidByCash { get => GetValue<bool>(); set => SetValue(value); }
        public bool InvoicePaidByCard { get => GetValue<bool>(); set => SetValue(value); }
        public bool InvoicePaidByCheque { get => GetValue<bool>(); set => SetValue(value); }
        /// <summary>
        /// VAT is a percentage rate, and VATFee is the resulting amount that ShowTotalCost computes
        /// from SubTotal.
        /// </summary>
        public double VAT { get => GetValue<double>(); set => SetValue(value); }
        public double SubTotal { get => GetValue<double>(); set => SetValue(value); }
        public double VATFee { get => GetValue<double>(); set => SetValue(value); }
        public double Total { get => GetValue<double>(); set => SetValue(value); }

        public InvoiceViewModel(InvoiceDto invoice)
        {
            this.Update(invoice);
        }

        /// <summary>
        /// Only administrators can edit the sheet layout. Every access level except User gets the
        /// sheet enabled.
        /// </summary>
        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            var skinLayoutItem = DataSource.Tables.WPFDataTemplades.GetSkin(SHEET);

            this.EditorContext = new SkinEditorViewModel(SHEET, skinLayoutItem, this.SaveDataTemplate)
            {
                DataContext = this,
                CanEdit = DataSource.AccessLevel == AccesLevelEnum.Administrator,
                SheetEnabled = DataSource.AccessLevel != AccesLevelEnum.User
            };

            this.ImageList = EditorContext.Imageitems;
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            if (this._invoice == null)
                return;

            // Reads "Paid" only when the paid flag is set and a method is chosen. Either one alone
            // still reads "Due".
            this.Paid = this.InvoicePaid && this.PaymentMethod != PaymentMethodEnum.None ? "Paid" : "Due";

            // Apply is enabled for an invoice not stored yet (no number), and for a paid invoice
            // whose chosen method differs from the stored one. Editing other fields alone never
            // makes it dirty.
            this.IsDirty = string.IsNullOrEmpty(this._invoice.InvoiceNumber) ||
                this.PaymentMethod != PaymentMethodEnum.None && this._invoice.PaymentMethod != this.PaymentMethod && this.InvoicePaid;

            base.OnIdle(sender, e);
        }

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName))
                return false;

            if (this._invoice == null)
                return true;

            switch (propertyName)
            {
                // Totals are worked out when the invoice is loaded, and again when VAT changes.
                case nameof(VAT):
                    this.ShowTotalCost();
                    break;

                // Each payment flag maps to one method when it is set; the flags that the radio
                // group clears choose nothing. Update sets these flags while _invoice is null, so
                // loading does not trigger this.
                case nameof(this.InvoicePaidByCash):
                    if (this.InvoicePaidByCash) this.PaymentMethod = PaymentMethodEnum.Cash;
                    break;

                case nameof(this.InvoicePaidByCard):
                    if (this.InvoicePaidByCard) this.PaymentMethod = PaymentMethodEnum.Card;
                    break;

                case nameof(this.InvoicePaidByCheque):
                    if (this.InvoicePaidByCheque) this.PaymentMethod = PaymentMethodEnum.Cheque;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Saves first, then removes the appointment, then reloads through Update so that the
        /// totals, the lines and the appointment lookup reflect the saved invoice. The base call
        /// comes last.
        /// </summary>
        protected override async void ApplyExecute(object parameter)
        {
            var invoice = this.NewInvoice();
            await DataSource.Tables.CustomerInvoice.SetItem(invoice);

            // The appointment is deleted only for a paid invoice with a method. A new
            // BookAppointmentView is then sent through NavigationMessenger.
            if (this.InvoicePaid && this.PaymentMethod != PaymentMethodEnum.None && this._bookAppointment != null)
            {
                DataSource.Tables.BookAppointments.DeleteItem(this._bookAppointment);
                NavigationMessenger.Send(new Appointment.BookAppointmentView());
                this._bookAppointment = null;
            }

            this.Update(invoice);

            base.ApplyExecute(parameter);
        }

        protected override bool CancelCanExecute(object parameter)
        {
            return base.CancelCanExecute(parameter);
        }

        /// <summary>
        /// Callback handed to SkinEditorViewModel. It stores the editor's NewLayout in the table
        /// that matches its type, and any other type is not saved.
        /// </summary>
        private async void SaveDataTemplate(object parameter)
        {
            var newLayout = this.EditorContext.NewLayout;

            if (newLayout is DataTempladeDto template)
            {
                await DataSource.Tables.WPFDataTemplades.SetItem(template);
            }
            else if (newLayout is SkinLayoutDto skinLayout)
            {
                await DataSource.Tables.SkinLayouts.SetItem(skinLayout);
            }
        }

        private void Update(InvoiceDto invoice)
        {
            // Clearing _invoice first suppresses PropertyHasChanged reactions, such as the payment
            // flags resetting PaymentMethod, while the fields below are set.
            this._invoice = null;

            this.InvoiceNumber = invoice.InvoiceNumber;
            this.InvoiceDateTime = invoice.InvoiceDateTime;
            this.PaymentMethod = invoice.PaymentMethod;
            this.InvoicePaid = invoice.InvoicePaid;
            this.VehicleID = invoice.VehicleID;
            this.CustomerID = invoice.CustomerID;
            this.WorkDateTime = invoice.WorkDateTime;
            this.WorkNumber = invoice.WorkNumber;
            this.Advice = invoice.Advice;
            this.ContactName = invoice.ContactName;
            this.Address = invoice.Address;
            this.PostCode = invoice.PostCode;
            this.Telephone = invoice.Telephone;
            this.WorkPhone = invoice.WorkPhone;
            this.Mobile = invoice.Mobile;
            this.CarMake = invoice.CarMake;
            this.CarModel = invoice.CarModel;
            this.RegNumber = invoice.RegNumber;
            this.VINnumber = invoice.VINnumber;
            this.EngineNumber = invoice.EngineNumber;
            this.Mileage = invoice.Mileage;

            // True when either the paid flag is off or no method is set, matching the opposite of
            // the "Paid" label.
            this.InvoiceNotPaid = !this.InvoicePaid || this.PaymentMethod == PaymentMethodEnum.None;

            // With no method, the three payment flags are left at whatever values they held
            // before.
            if (this.PaymentMethod != PaymentMethodEnum.None)
            {
                this.InvoicePaidByCash = this.PaymentMethod == PaymentMethodEnum.Cash;
                this.InvoicePaidByCard = this.PaymentMethod == PaymentMethodEnum.Card;
                this.InvoicePaidByCheque = this.PaymentMethod == PaymentMethodEnum.Cheque;
            }

            this.UpdateWorkDetails(invoice);
        }
        /// <summary>
        /// Despite its name, this overwrites the fields of the stored _invoice and returns that
        /// same instance rather than creating a new one.
        /// </summary>
        private InvoiceDto NewInvoice()
        {
            this._invoice.InvoiceNumber = this.InvoiceNumber;
            this._invoice.InvoiceDateTime = this.InvoiceDateTime;
            this._invoice.PaymentMethod = this.PaymentMethod;
            this._invoice.InvoicePaid = this.InvoicePaid;
            this._invoice.VehicleID = this.VehicleID;
            this._invoice.CustomerID = this.CustomerID;
            this._invoice.WorkDateTime = this.WorkDateTime;
            this._invoice.WorkNumber = this.WorkNumber;
            this._invoice.Advice = this.Advice;
            this._invoice.ContactName = this.ContactName;
            this._invoice.Address = this.Address;
            this._invoice.PostCode = this.PostCode;
            this._invoice.Telephone = this.Telephone;
            this._invoice.WorkPhone = this.WorkPhone;
            this._invoice.Mobile = this.Mobile;
            this._invoice.CarMake = this.CarMake;
            this._invoice.CarModel = this.CarModel;
            this._invoice.RegNumber = this.RegNumber;
            this._invoice.VINnumber = this.VINnumber;
            this._invoice.EngineNumber = this.EngineNumber;
            this._invoice.Mileage = this.Mileage;

            return this._invoice;
        }

        private void UpdateWorkDetails(InvoiceDto invoice)
        {
            this.WorkDetails.Clear();

            // Each loaded line's VAT is set to the VATFee held at this moment, since ShowTotalCost
            // has not yet run for this load.
            foreach (var workItem in DataSource.Tables.WorkDetail.GetItems(invoice))
            {
                workItem.VAT = this.VATFee;
                this.WorkDetails.Add(workItem);
            }

            // Pads the grid to twelve rows. For example, five real lines get seven blank rows, and
            // twelve or more get none.
            for (int i = this.WorkDetails.Count(); i < 12; i++)
                this.WorkDetails.Add(new WorkDetailDto() { });

            // Setting _invoice here ends the guard window begun in Update, so property reactions
            // resume only after the fields and the lines are in place.
            this._invoice = invoice;

            this._bookAppointment = DataSource.Tables.BookAppointments.GetAppointment(this._invoice);
            this.ShowTotalCost();
        }

        /// <summary>
        /// Sums UnitPrice × DQty over every row, blank rows included, then rounds to two places.
        /// For example, 2 × 45.50 + 1 × 60 gives 151.00, VAT 20 gives a fee of 30.20, and the Total
        /// is 181.20. The Total itself is not rounded again.
        /// </summary>
        private void ShowTotalCost()
        {
            double subTotal = 0;

            foreach (var item in this.WorkDetails)
            {
                subTotal += item.UnitPrice * item.DQty;
            }

            this.SubTotal = Math.Round(subTotal, 2);

            // A VAT of zero or below yields a fee of 0.
            this.VATFee = Math.Round(this.VAT > 0 ? this.SubTotal * this.VAT / 100.0 : 0, 2);

            this.Total = this.SubTotal + this.VATFee;
        }

        /// <summary>
        /// These IInvoiceItem fields go through GetValue and SetValue, so each change reaches
        /// PropertyHasChanged and the bindings.
        /// </summary>
        public string InvoiceNumber { get => GetValue<string>(); set => SetValue(value); }
        public DateTime InvoiceDateTime { get => GetValue<DateTime>(); set => SetValue(value); }
        public PaymentMethodEnum PaymentMethod { get => GetValue<PaymentMethodEnum>(); set => SetValue(value); }
        public bool InvoicePaid { get => GetValue<bool>(); set => SetValue(value); }
        public int VehicleID { get => GetValue<int>(); set => SetValue(value); }
        public int CustomerID { get => GetValue<int>(); set => SetValue(value); }
        public DateTime WorkDateTime { get => GetValue<DateTime>(); set => SetValue(value); }
        public string WorkNumber { get => GetValue<string>(); set => SetValue(value); }
        public string Advice { get => GetValue<string>(); set => SetValue(value); }
        public string ContactName { get => GetValue<string>(); set => SetValue(value); }
        public string Address { get => GetValue<string>(); set => SetValue(value); }
        public string PostCode { get => GetValue<string>(); set => SetValue(value); }
        public string Telephone { get => GetValue<string>(); set => SetValue(value); }
        public string WorkPhone { get => GetValue<string>(); set => SetValue(value); }
        public string Mobile { get => GetValue<string>(); set => SetValue(value); }
        public string CarMake { get => GetValue<string>(); set => SetValue(value); }
        public string CarModel { get => GetValue<string>(); set => SetValue(value); }
        public string RegNumber { get => GetValue<string>(); set => SetValue(value); }
        public string VINnumber { get => GetValue<string>(); set => SetValue(value); }
        public string EngineNumber { get => GetValue<string>(); set => SetValue(value); }
        public string Mileage { get => GetValue<string>(); set => SetValue(value); }
    }
}
