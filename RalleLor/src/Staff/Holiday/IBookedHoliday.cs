/*
 * Declares one booked holiday period for a staff member. It links to IStaffProfile through
 * StaffProfileRef and carries a count of remaining holidays.
 */
using System;

namespace RalleLor.Staff.Holiday
{
    public interface IBookedHoliday
    {
        string BookedHolidayRef { get; set; }
        string StaffProfileRef { get; set; }

        string Name { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }

        string Comment { get; set; }

        int RemainingHolidays { get; set; }
    }
}
