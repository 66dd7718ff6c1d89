/*
 * Holds one vehicle's details as plain settable properties, with display names on most of them.
 * Strings default to empty, CustomerID to -1, and the MOT, service and schedule dates to today as
 * current-culture short date strings.
 */
using System.ComponentModel;
using System;
using RalleLor.DataModel;

namespace RalleLor.Vehicle
{
    public class VehicleItem : IVehicle
    {
        /// <summary>
        /// Starts at -1 rather than 0.
        /// </summary>
        public int CustomerID { get; set; } = -1;

        [DisplayName("Customer Ref")]
        public string CustomerRef { get; set; } = string.Empty;

        [DisplayName("Vehicle Ref")]
        public string VehicleRef { get; set; } = string.Empty;
            
        [DisplayName("Car Make")]
        public string CarMake { get; set; } = string.Empty;

        [DisplayName("Car Model")]
        public string CarModel { get; set; } = string.Empty;

        [DisplayName("Reg Number")]
        public string RegNumber { get; set; } = string.Empty;

        [DisplayName("VI Number")]
        public string VINnumber { get; set; } = string.Empty;

        [DisplayName("Engine Number")]
        public string EngineNumber { get; set; } = string.Empty;

        [DisplayName("Mileage")]
        public string Mileage { get; set; } = string.Empty;
        
        [DisplayName("MOT value")]
        public double MOTValue { get; set; }

        [DisplayName("Fuel")]
        public double Fuel { get; set; }

        [DisplayName("MOT Date")]
        public string MOTdate { get; set; } = DateTime.Now.ToShortDateString();

        [DisplayName("Service Date")]
        public string Servicedate { get; set; } = DateTime.Now.ToShortDateString();

        /// <summary>
        /// A DateTime view over Scheduledate with no display name of its own. Reading it parses the
        /// string with DateTime.Parse in the current culture, so empty or unparsable text throws a
        /// FormatException. Writing it stores the short date string.
        /// </summary>
        public DateTime ScheduleDateTime
        {
            get { return DateTime.Parse(Scheduledate); }
            set { Scheduledate = value.ToShortDateString(); }
        }

        [DisplayName("Schedule date time")]
        public string Scheduledate { get; set; } = DateTime.Now.ToShortDateString();

        [DisplayName("Comment")]
        public string Comment { get; set; } = string.Empty;

    }
}
