using System;
using System.ComponentModel;

namespace RalleLor.WorkDetail
{
    /// <summary>
    /// One line of a job: a part, a charge or labour, with the vehicle, customer and job it belongs
    /// to. Text starts empty. InvoiceNumber and InvoicePaid carry no column attribute, so they are
    /// shown beside a line but not stored with it.
    /// </summary>
    public class WorkDetailItem : IWorkDetail
    {
        [DisplayName("Vehicle ID")]
        public int VehicleID { get; set; }

        [DisplayName("Vehicle Ref")]
        public string VehicleRef { get; set; } = string.Empty;

        [DisplayName("Car Reg Number")]
        public string CarRegNumber { get; set; } = string.Empty;

        [DisplayName("Customer Ref")]
        public string CustomerRef { get; set; } = string.Empty;

        [DisplayName("Customer Name")]
        public string CustomerName { get; set; } = string.Empty;

        [DisplayName("Work Date Time")]
        public DateTime WorkDateTime { get; set; } = DateTime.Now;

        [DisplayName("Work Number")]
        public string WorkNumber { get; set; } = string.Empty;

        [DisplayName("Part Number")]
        public string PartNumber { get; set; } = string.Empty;

        [DisplayName("Description")]
        public string Description { get; set; } = string.Empty;

        [DisplayName("Supplier Invoice")]
        public string SupplierInvoice { get; set; } = string.Empty;

        [DisplayName("Qty")]
        public int Qty { get; set; }

        [DisplayName("Qty")]
        public double DQty { get; set; }

        [DisplayName("Unit Price")]
        public double UnitPrice { get; set; }

        [DisplayName("VAT")]
        public double VAT { get; set; }

        [DisplayName("Total")]
        public double Total { get; set; }

        [DisplayName("MOT Completed By")]
        public string MOTCompletedBy { get; set; } = string.Empty;

        [DisplayName("Mechanic")]
        public string Mechanic { get; set; } = string.Empty;

        public string InvoiceNumber { get; set; }

        public bool InvoicePaid { get; set; }
    }
}
