/*
 * Holds one staff record as plain settable properties, each labelled through System.ComponentModel
 * DisplayName attributes for any UI that reads them. Strings start empty rather than null, and
 * ToString gives the name shown for the record.
 */
using System;
using System.ComponentModel;

namespace RalleLor.Staff
{

    public class StaffProfileItem : IStaffProfile
    {

        [DisplayName("Staff Profile Ref")]
        public string StaffProfileRef { get; set; } = string.Empty;

        [DisplayName("First Name")]
        public string Firstname { get; set; } = string.Empty;

        [DisplayName("Surname")]
        public string Surname { get; set; } = string.Empty;

        /// <summary>
        /// DateTime.Now is read for each instance when it is created, so a new record's dates hold
        /// its creation time, time of day included.
        /// </summary>
        [DisplayName("Date of birth")]
        public DateTime DateOfBirth { get; set; } = DateTime.Now;

        [DisplayName("Address")]
        public string Address { get; set; } = string.Empty;

        [DisplayName("Postcode")]
        public string PostCode { get; set; } = string.Empty;

        [DisplayName("Telephone")]
        public string Telephone { get; set; } = string.Empty;

        [DisplayName("Mobile")]
        public string Mobile { get; set; } = string.Empty;

        [DisplayName("E Mail")]
        public string E_Mail { get; set; } = string.Empty;

        [DisplayName("Has left Employment")]
        public bool HasLeft { get; set; } = false;

        [DisplayName("Staff Position")]
        public string StaffPosition { get; set; } = string.Empty;

        [DisplayName("Employment start date")]
        public DateTime EmploymentStartDate { get; set; } = DateTime.Now;

        [DisplayName("Employment end date")]
        public DateTime EmploymentEndDate { get; set; } = DateTime.Now;

        [DisplayName("Previous Employment")]
        public string PreviousEmployment { get; set; } = string.Empty;

        [DisplayName("Education")]
        public string Education { get; set; } = string.Empty;

        [DisplayName("Holidays")]
        public int Holidays { get; set; } = 0;

        /// <summary>
        /// Has no DisplayName label; it only sets the name order used by ToString.
        /// </summary>
        public bool ShowSurnameFirst { get; set; } = false;
        
        public override string ToString()
        {
            // Firstname "Ann" and Surname "Lee" give "Ann Lee", or "Lee Ann" with
            // ShowSurnameFirst; an empty part leaves a lone space at one end.
            if (ShowSurnameFirst)
            {
                return $"{Surname} {Firstname}";
            }

            return $"{Firstname} {Surname}";
        }
    }
}
