/*
 * Describes the record kept when a customer is sent a reminder about a vehicle. The base type
 * declares its members only as private properties, so nothing outside it can reach them. The
 * derived item declares its own public properties with the same names. On a new item both IDs
 * start at -1, both refs start empty, and the sent date is today's date in the current culture's
 * short format, kept as text.
 */
using System;
using System.ComponentModel;

namespace RalleLor.Communication.CustomerReminder
{
    public class IRemindersSent
    {
        #region Properties

        private RemainderEnum RemainderType { get; set; }

        private int CustomerID { get; set; }

        private string CustomerRef { get; set; }

        private int VehicleID { get; set; }

        private string VehicleRef { get; set; }

        private string DateSent { get; set; }

        private string MessageSent { get; set; }
        #endregion
    }

    public class RemindersSentItem : IRemindersSent
    {
        [DisplayName("Remainder Type")]
        public RemainderEnum RemainderType { get; set; }
        [DisplayName("Customer ID")]
        public int CustomerID { get; set; } = -1;
        [DisplayName("Customer Ref")]
        public string CustomerRef { get; set; } = string.Empty;
        [DisplayName("Vehicle ID")]
        public int VehicleID { get; set; } = -1;
        [DisplayName("Vehicle Ref")]
        public string VehicleRef { get; set; } = string.Empty;
        [DisplayName("Date Sent")]
        public string DateSent { get; set; } = DateTime.Now.ToShortDateString();
        [DisplayName("Message Sent")]
        public string MessageSent { get; set; }
    }
}
