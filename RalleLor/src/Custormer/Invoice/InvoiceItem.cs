namespace  RalleLor.Custormer.Invoice
{
    using System;
    using System.ComponentModel;

    public class InvoiceItem : IInvoiceItem
    {
        [DisplayName("Payment Method")]
        public PaymentMethodEnum PaymentMethod { get; set; }
        [DisplayName("Invoice Paid")]
        public bool InvoicePaid { get; set; }
        [DisplayName("Vehicle ID")]
        public int VehicleID { get; set; }
        [DisplayName("Customer ID")]
        public int CustomerID { get; set; }

        [DisplayName("Invoice Number")]
        public string InvoiceNumber { get; set; } = string.Empty;
        [DisplayName("Invoice Date Time")]
        public DateTime InvoiceDateTime { get; set; } = DateTime.Now;
        [DisplayName("Work Date Time")]
        public DateTime WorkDateTime { get; set; } = DateTime.Now;
        [DisplayName("Work Number")]
        public string WorkNumber { get; set; } = string.Empty;
        [DisplayName("Advice")]
        public string Advice { get; set; } = string.Empty;
        [DisplayName("Contact Name")]
        public string ContactName { get; set; } = string.Empty;
        [DisplayName("Address")]
        public string Address { get; set; } = string.Empty;
        [DisplayName("Post Code")]
        public string PostCode { get; set; } = string.Empty;
        [DisplayName("Telephone")]
        public string Telephone { get; set; } = string.Empty;
        [DisplayName("WorkPhone")]
        public string WorkPhone { get; set; } = string.Empty;
        [DisplayName("Mobile")]
        public string Mobile { get; set; } = string.Empty;
        [DisplayName("Car Make")]
        public string CarMake { get; set; } = string.Empty;
        [DisplayName("Car Model")]
        public string CarModel { get; set; } = string.Empty;
        [DisplayName("Reg Number")]
        public string RegNumber { get; set; } = string.Empty;
        /// <summary>
        /// The caption and the property name spell this field differently; code reads it as
        /// VINnumber.
        /// </summary>
        [DisplayName("VI Number")]
        public string VINnumber { get; set; } = string.Empty;
        [DisplayName("Engine Number")]
        public string EngineNumber { get; set; } = string.Empty;
        [DisplayName("Mileage")]
        public string Mileage { get; set; } = string.Empty;
    }
}
