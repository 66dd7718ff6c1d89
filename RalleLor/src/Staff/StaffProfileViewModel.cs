/*
 * Edits one staff profile. SetValues copies a StaffProfileDto into bindable properties and derives
 * the age and the split of holidays. GetProperties writes the properties back into that same DTO,
 * which Apply stores and then reloads. On idle, the dirty flag compares the properties with the
 * DTO and stays false while either name is blank. Book holiday opens the booking dialog for the
 * stored DTO.
 */
using System;
using System.ComponentModel;
using System.Windows;
using RalleLor.DataModel;
using NNViewModel;
using NNViewModel.Forms;

namespace RalleLor.Staff
{
    public class StaffProfileViewModel : ElementViewModel, IStaffProfile
    {
        #region StaffProfileDto fields
        /// <summary>
        /// Set only by SetValues. GetProperties and HasChanged dereference it, so a view model from
        /// the parameterless constructor needs SetValues to run first.
        /// </summary>
        private StaffProfileDto _profile;
        #endregion

        public StaffProfileViewModel() : base()
        {
            BookHolidayCommand = new Command(BookHolidayCommandExecute);
        }

        public StaffProfileViewModel(StaffProfileDto profile) : this()
        {
            SetValues(profile);
        }

        /// <summary>
        /// Copies the edits into the DTO, stores it and keeps the ID that SetItem returns. It then
        /// reloads through SetValues so age, display name and holiday split are worked out again
        /// before the base apply runs.
        /// </summary>
        protected override async void ApplyExecute(object parameter)
        {
            _profile = GetProperties();
            _profile.ID = await DataSource.Tables.StaffProfiles.SetItem(_profile);
            SetValues(_profile);
            base.ApplyExecute(parameter);
        }


        public Command BookHolidayCommand { get; }
        /// <summary>
        /// The dialog gets the stored DTO, not the current fields, so edits not yet applied are not
        /// seen by it.
        /// </summary>
        private async void BookHolidayCommandExecute()
        {
            // Does nothing while there is no profile or its reference is empty.
            if (string.IsNullOrEmpty(_profile?.StaffProfileRef)) return;
            var model = new RalleLor.Staff.Holiday.BookHolidayViewModel(_profile);
            await ShowDialogAsync(new Holiday.BookHolidayView(), model);
        }

        /// <summary>
        /// Empty override: the base Loaded is not called.
        /// </summary>
        protected override void Loaded(object sender, RoutedEventArgs e)
        {
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            // A profile missing either name is never marked dirty, whatever else has changed.
            if (string.IsNullOrWhiteSpace(Firstname) || string.IsNullOrWhiteSpace(Surname))
            {
                IsDirty = false;
                return;
            }
            IsDirty = HasChanged();
        }

        /// <summary>
        /// Keeps the derived properties in step once the base reports a real change; with no change
        /// it returns false and does nothing more.
        /// </summary>
        protected override bool PropertyHasChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName)) return false;

            switch (propertyName)
            {
                case "Firstname":
                case "Surname":
                    {
                        DisplayName = $"{Firstname} {Surname}";
                        break;
                    }
                // Only a StatutoryHolidays change updates the total: with 8 bank holidays, 20
                // statutory days give Holidays = 28. Changing Holidays directly leaves
                // StatutoryHolidays as it is.
                case "StatutoryHolidays":
                    {
                        Holidays = BankHolidays + StatutoryHolidays;
                        break;
                    }
            }

            return true;
        }

        /// <summary>
        /// Writes into and returns the existing _profile object, not a new one, so HasChanged
        /// reports no difference straight after. Age, DisplayName, StatutoryHolidays and
        /// BankHolidays are not copied.
        /// </summary>
        public StaffProfileDto GetProperties()
        {
            _profile.StaffProfileRef = StaffProfileRef;
            _profile.Firstname = Firstname;
            _profile.Surname = Surname;
            _profile.DateOfBirth = DateOfBirth;
            _profile.Address = Address;
            _profile.PostCode = PostCode;
            _profile.Telephone = Telephone;
            _profile.Mobile = Mobile;
            _profile.E_Mail = E_Mail;
            _profile.StaffPosition = StaffPosition;
            _profile.EmploymentStartDate = EmploymentStartDate;
            _profile.EmploymentEndDate = EmploymentEndDate;
            _profile.HasLeft = HasLeft;
            _profile.PreviousEmployment = PreviousEmployment;
            _profile.Education = Education;
            _profile.Holidays = Holidays;
            return _profile;
        }

        /// <summary>
        /// Compares field by field with _profile. Each string property must be non-null, because
        /// Equals is called on the view-model value.
        /// </summary>
        public bool HasChanged()
        {
            return   !(StaffProfileRef.Equals(_profile.StaffProfileRef) &&
                Firstname.Equals(_profile.Firstname) &&
                Surname.Equals(_profile.Surname) &&
                DateOfBirth.Equals(_profile.DateOfBirth) &&
                Address.Equals(_profile.Address) &&
                PostCode.Equals(_profile.PostCode) &&
                Telephone.Equals(_profile.Telephone) &&
                Mobile.Equals(_profile.Mobile) &&
                E_Mail.Equals(_profile.E_Mail) &&
                StaffPosition.Equals(_profile.StaffPosition) &&
                EmploymentStartDate.Equals(_profile.EmploymentStartDate) &&
                EmploymentEndDate.Equals(_profile.EmploymentEndDate) &&
                HasLeft.Equals(_profile.HasLeft) &&
                PreviousEmployment.Equals(_profile.PreviousEmployment) &&
                Education.Equals(_profile.Education) &&
                Holidays.Equals(_profile.Holidays));
        }

        /// <summary>
        /// Copies the fields first, so the derived values below are computed from the new profile.
        /// </summary>
        private void SetValues(StaffProfileDto profile)
        {
            StaffProfileRef = profile.StaffProfileRef;
            Firstname = profile.Firstname;
            Surname = profile.Surname;
            DateOfBirth = profile.DateOfBirth;
            Address = profile.Address;
            PostCode = profile.PostCode;
            Telephone = profile.Telephone;
            Mobile = profile.Mobile;
            E_Mail = profile.E_Mail;
            StaffPosition = profile.StaffPosition;
            EmploymentStartDate = profile.EmploymentStartDate;
            EmploymentEndDate = profile.EmploymentEndDate;
            HasLeft = profile.HasLeft;
            PreviousEmployment = profile.PreviousEmployment;
            Education = profile.Education;
            Holidays = profile.Holidays;
            DisplayName = profile.ToString();
            // Counts whole years: someone born in December 2000 shows as 23 in 2024 until their
            // birthday.
            Age = DateTime.Now.Year - DateOfBirth.Year;
            if (DateOfBirth.Date > DateTime.Now.Date.AddYears(-Age)) Age--;
            // The count of the current year's bank holidays, worked out again on each load.
            BankHolidays = UKBankHoliday.BankHolidays(DateTime.Now.Year).Count;
            // With 8 bank holidays, Holidays = 28 gives 20 statutory days. Holidays = 25 gives 17,
            // raised to 20, and Holidays stays 25. Holidays = 5 gives -3, raised to 20, and since
            // 5 < 8 Holidays becomes 28.
            StatutoryHolidays = Holidays - BankHolidays;
            if (StatutoryHolidays < 20) StatutoryHolidays = 20;
            if (Holidays < BankHolidays) Holidays = BankHolidays + StatutoryHolidays;

            // Assigned last; from here on this DTO is the baseline for HasChanged and the object
            // GetProperties writes into.
            _profile = profile;
        }

        #region IStaffProfile
        /// <summary>
        /// Derived in SetValues from DateOfBirth and not written back to the DTO.
        /// </summary>
        public int Age
        {
            get { return GetValue<int>(); }
            set { SetValue<int>(value); }
        }

        public string DisplayName
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string StaffProfileRef
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string Firstname
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string Surname
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public DateTime DateOfBirth
        {
            get { return GetValue<DateTime>(); }
            set { SetValue<DateTime>(value); }
        }

        public string Address
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string PostCode
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string Telephone
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string Mobile
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string E_Mail
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public string StaffPosition
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public DateTime EmploymentStartDate
        {
            get { return GetValue<DateTime>(); }
            set { SetValue<DateTime>(value); }
        }

        public DateTime EmploymentEndDate
        {
            get { return GetValue<DateTime>(); }
            set { SetValue<DateTime>(value); }
        }

        public bool HasLeft
        {
            get { return GetValue<bool>(); }
            set { SetValue<bool>(value); }
        }

        public string PreviousEmployment
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }
        
        public string Education
        {
            get { return GetValue<string>(); }
            set { SetValue<string>(value); }
        }

        public int Holidays
        {
            get { return GetValue<int>(); }
            set { SetValue<int>(value); }
        }

        /// <summary>
        /// Not part of the DTO. SetValues derives it as Holidays minus BankHolidays, with a floor
        /// of 20.
        /// </summary>
        public int StatutoryHolidays 
        { 
            get { return GetValue<int>(); } 
            set { SetValue<int>(value); } 
        }

        /// <summary>
        /// Not part of the DTO; set from the current year's bank holiday count on each SetValues.
        /// </summary>
        public int BankHolidays 
        { 
            get { return GetValue<int>(); } 
            set { SetValue<int>(value); } 
        }
        #endregion
    }
}
