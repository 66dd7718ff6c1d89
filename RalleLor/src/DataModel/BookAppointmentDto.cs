/*
 * Adds an integer primary key to the appointment item; ID stays -1 until AddNew assigns it.
 */
namespace RalleLor.DataModel
{
    using JaldeDor;
    using RalleLor.Appointment;

    using System.ComponentModel;

    public class BookAppointmentDto : BookAppointmentItem, IDataRow
    {
        [Description("PRIMARY KEY")]
        [DisplayName("ID")]
        public int ID { get; set; } = -1;
    }
}
