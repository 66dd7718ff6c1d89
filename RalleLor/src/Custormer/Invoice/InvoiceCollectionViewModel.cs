/*
 * Shows customer invoices newest first, and only outstanding ones unless IsShowAll is set. Update
 * rebuilds the Invoices list from the invoice table when the view loads, when IsShowAll changes,
 * and after an invoice dialog closes with a true result. OpenInvoiceCommand opens the chosen
 * invoice in an InvoiceView dialog that is bound to a new InvoiceViewModel.
 */
namespace RalleLor.Custormer.Invoice
{
    using RalleLor.DataModel;
    using NNViewModel;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;

    public class InvoiceCollectionViewModel : ElementViewModel
    {
        /// <summary>
        /// The collection is created once and refilled in place, so bindings to it keep working
        /// across updates.
        /// </summary>
        public IList<InvoiceDto> Invoices { get; } = new ObservableCollection<InvoiceDto>();

        public InvoiceCollectionViewModel()
        {
            this.OpenInvoiceCommand = new Command(this.OpenInvoiceCommandExecute);
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            this.Update();
        }

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName))
                return false;

            if (propertyName == nameof(IsShowAll))
                this.Update();

            return true;
        }

        public Command OpenInvoiceCommand { get; }

        /// <summary>
        /// Ignores a parameter that is not an InvoiceDto. The list reloads only when the dialog
        /// returns true.
        /// </summary>
        private async void OpenInvoiceCommandExecute(object param)
        {
            if (param is InvoiceDto invoice)
            {
                if (await this.ShowDialogAsync(new InvoiceView(), new InvoiceViewModel(invoice)))
                {
                    this.Update();
                }
            }
        }

        public override void Update()
        {
            this.Invoices.Clear();

            foreach (var invoice in DataSource.Tables.CustomerInvoice.Items.OrderByDescending(c => c.InvoiceDateTime))
            {
                // In filtered mode an invoice is listed only if it is both unpaid and has no
                // payment method, so an unpaid invoice with Cash set is hidden.
                if (this.IsShowAll || (!invoice.InvoicePaid && invoice.PaymentMethod == PaymentMethodEnum.None))
                    this.Invoices.Add(invoice);
            }
        }

        public bool IsShowAll { get => GetValue<bool>(); set => SetValue(value); }
    }
}
