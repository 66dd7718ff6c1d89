/*
 * Declares an employee record with personal and contact details, job position, employment dates,
 * history and a holiday allowance.
 */
using System;
using RalleLor.Staff.Holiday;


namespace RalleLor.Staff
{
    public interface IStaffProfile
    {
        string StaffProfileRef { get; set; }        
        string Firstname { get; set; }
        string Surname { get; set; }
        DateTime DateOfBirth { get; set; }

        string Address { get; set; }
        string PostCode { get; set; }

        string Telephone { get; set; }
        string Mobile { get; set; }
        string E_Mail { get; set; }

        string StaffPosition { get; set; }
        DateTime EmploymentStartDate { get; set; }
        /// <summary>
        /// EmploymentEndDate is a non-nullable DateTime, so it always holds some value, even for
        /// current staff. Whether someone has left is kept in the separate HasLeft flag.
        /// </summary>
        DateTime EmploymentEndDate { get; set; }
        bool HasLeft { get; set; }
        string PreviousEmployment { get; set; }
        string Education { get; set; }

        int Holidays { get; set; }

    }
}
