/*
 * Stores invoices in the "CustomerInvoice" table and finds the invoice for a work record. SetItem
 * gives an invoice with no InvoiceNumber one from CreateNewRef before saving. AddNew saves through
 * SetItem and checks Items for the returned id.
 */
namespace RalleLor.DataModel
{
    using JaldeDor;
    using JaldeDor.SQLDatabase;
    using RalleLor.Custormer.Invoice;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;

    public class CustomerInvoice : DatabaseModel<InvoiceDto>
    {
        public CustomerInvoice(IJaldeDor database) : base("CustomerInvoice", database) { }

        public override async Task<bool> AddNew(InvoiceDto item)
        {
            item.ID = await SetItem(item);
            return Items.Any(i => i.ID == item.ID);
        }

        public override async Task<int> SetItem(InvoiceDto value)
        {
            if(string.IsNullOrEmpty(value.InvoiceNumber))
            {
                value.InvoiceNumber = InvoiceCREF;
            }
            return await base.SetItem(value);
        }

        /// <summary>
        /// Matches on WorkNumber, returning the first invoice for that work record or null if none
        /// has it.
        /// </summary>
        public InvoiceDto GetItem(WorkDetailDto workDetail) => Items.FirstOrDefault(w => w.WorkNumber.Equals(workDetail.WorkNumber));

        private string InvoiceCREF => CreateNewRef("INV", "InvoiceNumber");
    }

    public class InvoiceDto : InvoiceItem, IDataRow
    {
        [Description("PRIMARY KEY")]
        [DisplayName("ID")]
        public int ID { get; set; } = -1;
    }
}
