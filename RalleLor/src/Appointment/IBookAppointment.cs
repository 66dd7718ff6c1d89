/*
 * Lists the booking fields shared by the appointment edit model, so they can be read and set
 * through one contract.
 */
using System;

namespace RalleLor.Appointment
{
    public interface IBookAppointment
    {
        string AppointmentRef { get; set; }
        string CustomerRef { get; set; }
        string VehicleRef { get; set; }
        string WorkNumber { get; set; }

        DateTime AppointmentDateTime { get; set; }
        string FirstName { get; set; }
        string Surname { get; set; }
        string Postcode { get; set; }
        string Mobile { get; set; }

        string RegNumber { get; set; }
        string Summary { get; set; }
        string Advice { get; set; }
    }
}
