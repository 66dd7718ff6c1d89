/*
 * Declares one line of work on a vehicle. It records the vehicle and customer, the work number and
 * time, the part used with its quantity and prices, and who did the work.
 */
using System;
using System.Windows;

namespace RalleLor.WorkDetail
{
    public interface IWorkDetail
    {
        int VehicleID { get; set; }
        string VehicleRef { get; set; }
        string CarRegNumber { get; set; }

        string CustomerRef { get; set; }
        string CustomerName { get; set; }
        DateTime WorkDateTime { get; set; }
        string WorkNumber { get; set; }

        string PartNumber { get; set; }
        string Description { get; set; }
        string SupplierInvoice { get; set; }
        /// <summary>
        /// Qty is an integer and DQty a double, so both quantities are exposed side by side.
        /// </summary>
        int Qty { get; set; }
        double DQty { get; set; }
        double UnitPrice { get; set; }
        double VAT { get; set; }
        double Total { get; set; }

        string MOTCompletedBy { get; set; }
        string Mechanic { get; set; }
    }
}
