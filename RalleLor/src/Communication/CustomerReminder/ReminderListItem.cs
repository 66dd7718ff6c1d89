using System;
using RalleLor.DataModel;
using NNViewModel;

namespace RalleLor.Communication.CustomerReminder
{
    public class ReminderListItem : ViewModel
    {
        #region Fields

        private RemainderEnum _filterBy;
        private CustomerDetailDto _customer;

        #endregion

        #region Constructors

        /// <summary>
        /// Stamps the passed record in place with this type, customer and vehicle. Its date and
        /// message are left as stored; the send stamps them when the message goes.
        /// </summary>
        public ReminderListItem(DateTime dueDateTime, RemainderEnum filterBy, CustomerDetailDto customer, VehicleDetailDto vehicle,
            ReminderSentDto reminderSentDto)
        {
            DueDateTime = dueDateTime;
            ReminderSentDto = reminderSentDto;
            _filterBy = filterBy;
            _customer = customer;
            Vehicle = vehicle;
            ReminderSentDto.RemainderType = filterBy;
            ReminderSentDto.CustomerID = _customer.ID;
            ReminderSentDto.CustomerRef = _customer.CustomerRef;
            ReminderSentDto.VehicleID = Vehicle.ID;
            ReminderSentDto.VehicleRef = Vehicle.VehicleRef;
        }

        #endregion

        #region Properties

        /// <summary>
        /// An empty customer ref is shown when there is no customer.
        /// </summary>
        public string CustomerRef => $"{_customer?.CustomerRef ?? string.Empty} : {RegNumber}";

        public bool SendMesage
        {
            get => GetValue<bool>(nameof(SendMesage));
            set => SetValue(value, nameof(SendMesage));
        }

        public bool SentMesage
        {
            get => GetValue<bool>(nameof(SentMesage));
            set => SetValue(value, nameof(SentMesage));
        }

        public string ContactName => _customer?.ContactName;

        public string FirstName => _customer?.FirstName;

        public string Surname => _customer?.Surname;

        public string Mobile => _customer?.Mobile;

        public string PhoneNumber => _customer?.Mobile;
        public string Telephone => _customer?.Telephone;

        public string Model => Vehicle.CarMake;

        public string RegNumber => Vehicle.RegNumber;

        public string DueDate => DueDateTime.ToLongDateString();

        public DateTime DueDateTime { get; }

        public ReminderSentDto ReminderSentDto { get; }

        public VehicleDetailDto Vehicle { get; }

        #endregion

        protected override void OnIdle(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Moves the date to a target year: by default the current year Y; the year of selectFrom
        /// when the months match; otherwise the year of selectTo if it is later than Y and the
        /// month is not past selectTo's. For example, with a range from November Y to January Y+1,
        /// January of Y-1 gives January Y+1 and December of Y-1 gives December Y.
        /// AddYears turns 29 February into 28 February in a non-leap year.
        /// </summary>
        public static DateTime CalculateDate(DateTime selectFrom, DateTime selectTo, DateTime date)
        {
            var years = DateTime.Now.Year - date.Year;
            if (selectFrom.Month == date.Month && selectFrom.Year >= DateTime.Now.Year)
            {
                years = selectFrom.Year - date.Year;
            }
            else if (selectTo.Year > DateTime.Now.Year && date.Month <= selectTo.Month)
            {
                years = selectTo.Year - date.Year;
            }

            date = date.AddYears(years);
            return date;
        }
    }
}
