/*
 * Declares an invoice line that carries its own copy of customer contact and vehicle details next
 * to payment and work data. One object therefore holds everything an invoice shows.
 */
using System;

namespace RalleLor.Custormer.Invoice
{
    /// <summary>
    /// None is the first member, so it is the value an unset PaymentMethodEnum takes.
    /// </summary>
    public enum PaymentMethodEnum {None, Cash, Cheque, Card }

    public interface IInvoiceItem 
    {
        string InvoiceNumber { get; set; }
        DateTime InvoiceDateTime { get; set; }
        PaymentMethodEnum PaymentMethod { get; set; }
        bool InvoicePaid { get; set; }

        /// <summary>
        /// The vehicle and customer are linked here by integer IDs, not by the string references
        /// that ICustomer exposes.
        /// </summary>
        int VehicleID { get; set; }
        int CustomerID { get; set; }

        DateTime WorkDateTime { get; set; }
        string WorkNumber { get; set; }
        string Advice { get; set; }

        string ContactName { get; set; }
        string Address { get; set; }

        string PostCode { get; set; }
        string Telephone { get; set; }
        string WorkPhone { get; set; }
        string Mobile { get; set; }

        string CarMake { get; set; }
        string CarModel { get; set; }
        string RegNumber { get; set; }
        string VINnumber { get; set; }
        string EngineNumber { get; set; }
        /// <summary>
        /// Mileage is a string, not a number.
        /// </summary>
        string Mileage { get; set; }
    }
}
