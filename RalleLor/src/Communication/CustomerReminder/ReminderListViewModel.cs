/*
 * Builds and sends one list of reminders, either MOT or service, chosen by the filter passed in.
 * UpdateRemainderList first deletes old sent records. It then picks the message text and turns
 * each vehicle whose due date falls in the selected window into a row. SendCommand texts the rows
 * that are ticked to send but not yet sent, through the SMS sender passed in, and saves a sent
 * record for each. The header Send and Sent boxes reach every row through PropertyHasChanged.
 * OnIdle keeps the command's enabled state in step with a send in progress.
 */
using RalleLor.DataModel;
using NNViewModel;
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Linq;
using JaldeDor.Views;
using DorsaZa.FTPMobileSMS;

namespace RalleLor.Communication.CustomerReminder
{
    public class ReminderListViewModel : ViewModel
    {
        #region Fields

        /// <summary>
        /// Decides which vehicle date is read (MOTdate or Servicedate) and which stored sent
        /// records belong to this list.
        /// </summary>
        private RemainderEnum _filterBy;
        private SendSMSViewModel _sendSMS;
        /// <summary>
        /// Stays true while a send round runs, so SendCommandCanExecute returns false and a second
        /// round cannot start.
        /// </summary>
        private bool _isSendingSMS;

        #endregion

        #region Constructors

        public ObservableCollection<DataGridColumn> ColumnCollection { get; private set; }
        public ObservableCollection<ReminderListItem> ReminderList { get; } =
            new ObservableCollection<ReminderListItem>();
        /// <summary>
        /// These defaults of now to one month ahead only last until UpdateRemainderList replaces
        /// them.
        /// </summary>
        private DateTime _selectFrom  = System.DateTime.Now;
        private DateTime _selectTo  = System.DateTime.Now.AddMonths(1);

        public ReminderListViewModel(RemainderEnum filterBy, SendSMSViewModel sendSMS)
        {
            _filterBy = filterBy;
            _sendSMS = sendSMS;
            SetColumns();

            SendCommand = new Command(SendCommandExecute, SendCommandCanExecute);
        }
        #endregion

        #region Commands

        public Command SendCommand { get; }

        private bool SendCommandCanExecute(object param)
        {
            return !_isSendingSMS;
        }

        /// <summary>
        /// Exceptions cannot escape this async void handler, because the catch shows them in a
        /// message box.
        /// </summary>
        private async void SendCommandExecute(object parem)
        {
            _isSendingSMS = true;
            try
            {
                // The query is deferred: Count sizes the progress bar, and the loop then runs the
                // query again.
                var sendingList = ReminderList.Where(x => x.SendMesage && !x.SentMesage);
                using (var dlg = MessageWindow.ShowProgressBarView("Sending SMS", sendingList.Count()))
                {
                    foreach (var item in sendingList)
                    {
                        dlg.IncrementProgressBar($"{item.FirstName} {item.Surname}");
                        // The name, mobile number and this list's message must be set on the sender,
                        // which both lists share, before each send.
                        _sendSMS.Select(item.FirstName, item.Surname, item.Mobile);
                        _sendSMS.SendMessage = SendMessage;
                        // A send that did not go (no valid number, no phone, no answer) is not recorded.
                        if (!await _sendSMS.SendSMS()) continue;
                        // Each row is saved straight after its message, with today's date, so rows
                        // already done stay recorded if a later send throws.
                        item.SentMesage = true;
                        item.ReminderSentDto.DateSent = DateTime.Now.ToShortDateString();
                        item.ReminderSentDto.MessageSent = _sendSMS.SendMessage;
                        await DataSource.Tables.RemindersSent.SetItem(item.ReminderSentDto);
                    }
                }
            }
            catch (Exception ex)
            {
                // A send or save that throws stops the round; the rows done before stay recorded.
                System.Windows.MessageBox.Show(ex.Message, "Sending SMS", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            finally
            {
                // Reset in finally so the command becomes available again at the next idle tick,
                // even after an error.
                _isSendingSMS = false;
            }
        }

        #endregion

        #region Public methods

        protected override void OnIdle(object sender, EventArgs e)
        {
            // Runs on each idle tick so the send button follows _isSendingSMS without other code
            // having to raise it.
            SendCommand.RaiseCanExecute();
            
        }
        #endregion

        #region Base overrides

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            // The header boxes act only when the base reports that the property really changed.
            if (!base.PropertyHasChanged(propertyName)) return false;

            switch (propertyName)
            {
                case nameof(IsSendChecked):
                    SetSendChecked(IsSendChecked);
                    break;
                case nameof(IsSentChecked):
                    SetSentChecked(IsSentChecked);
                    break;
            }

            return true;
        }
        #endregion
        /// <summary>
        /// Replaces the window and rebuilds every row, so rows ticked to send before are lost.
        /// </summary>
        public void UpdateRemainderList(DateTime selectFrom, DateTime selectTo)
        {
            _selectFrom = selectFrom;
            _selectTo = selectTo;
            // Runs before the rows are built, so records it deletes can neither mark a row as sent
            // nor supply its message.
            ClearAllReminderFromLastYear();
            ReminderList.Clear();
            // The latest stored non-empty message of this list's type becomes the text; the setter
            // also passes it to the sender. It is null when no such message exists.
            SendMessage = DataSource.Tables.RemindersSent.Items.LastOrDefault(x =>
                    !string.IsNullOrEmpty(x.MessageSent) && x.RemainderType.Equals(_filterBy))
                ?.MessageSent;
            // Ordered by the due date after it has been moved into the window, the same date each
            // row shows.
            var vehicles = DataSource.Tables.Vehicles.Items.Where(x =>
                    !string.IsNullOrEmpty(x.CustomerRef) && CompareDate(_filterBy == RemainderEnum.MOT ? x.MOTdate : x.Servicedate))
                .OrderBy(x => DueDateTime(x));

            foreach (var vehicle in vehicles)
            {
                var customer =
                    DataSource.Tables.Customers.Items.Where(x => x.CustomerRef == vehicle.CustomerRef).FirstOrDefault();
                // A vehicle whose ref matches no customer gets no row.
                if (customer == null) continue;
                // A record of this list's type whose vehicle and customer each match by ID or by
                // ref; the first record found is used.
                var reminder = DataSource.Tables.RemindersSent.Items.Where(x => x.RemainderType.Equals(_filterBy) &&
                    (x.VehicleID == vehicle.ID || x.VehicleRef.Equals(vehicle.VehicleRef)) &&
                    (x.CustomerID == vehicle.CustomerID || x.CustomerRef.Equals(vehicle.CustomerRef))).FirstOrDefault();
                // A matching record's message is used only when no earlier message was found.
                if (reminder != null && string.IsNullOrEmpty(SendMessage))
                {
                    SendMessage = reminder.MessageSent;
                }
                var dueDate = ReminderListItem.CalculateDate(_selectFrom, _selectTo, _filterBy == RemainderEnum.MOT
                    ? Convert.ToDateTime(vehicle.MOTdate)
                    : Convert.ToDateTime(vehicle.Servicedate));

                // With no stored record, the row gets a blank new one that its constructor fills
                // in. SentMesage is true only when the record's sent date lies in the current
                // calendar year.
                var listItem = new ReminderListItem(dueDate, _filterBy, customer, vehicle,
                    reminder ?? new ReminderSentDto()) {SentMesage = SMSSent(reminder?.DateSent)};
                ReminderList.Add(listItem);
            }
        }

        /// <summary>
        /// Deletes every record whose sent date lies two or more calendar years back. In 2025, for
        /// example, a record from 2023 goes and one from 2024 stays.
        /// </summary>
        private void ClearAllReminderFromLastYear()
        {
            var items = DataSource.Tables.RemindersSent.Items.Where(x =>
            {
                var date = Convert.ToDateTime(x.DateSent);
                return (DateTime.Now.Year - date.Year) >= 2;
            }).ToArray();
            // The matches were copied into an array first, so deleting does not change a sequence
            // that is still being read.
            for (int i = 0; i < items.Count(); i++)
            {
                DataSource.Tables.RemindersSent.DeleteItem(items[i]);
            }
        }

        /// <summary>
        /// Each column binds by name to a ReminderListItem property, with its header text and
        /// width.
        /// </summary>
        private void SetColumns()
        {
            ColumnCollection =
                new ObservableCollection<DataGridColumn>(new DataGridColumn[]
                {
                    NNDataGridColumn.CheckBoxColumn("Send", nameof(ReminderListItem.SendMesage), 50,
                        true, false),
                    NNDataGridColumn.CheckBoxColumn("Sent", nameof(ReminderListItem.SentMesage), 50,
                        true, false),
                    NNDataGridColumn.TextColumn("Due Date", nameof(ReminderListItem.DueDate), 150, true, true),
                    NNDataGridColumn.TextColumn("Customer", nameof(ReminderListItem.ContactName), 200, true, true),
                    NNDataGridColumn.TextColumn("Vehicle", nameof(ReminderListItem.Model), 100, true, true),
                    NNDataGridColumn.TextColumn("Car Reg", nameof(ReminderListItem.RegNumber), 100, true, true),
                    NNDataGridColumn.TextColumn("Mobile", nameof(ReminderListItem.Mobile), 100, true, true),
                    NNDataGridColumn.TextColumn("Home number", nameof(ReminderListItem.Telephone), 100, true, true)
                });
        }

        /// <summary>
        /// Compares calendar years only, so a reminder sent last December reads as not sent in
        /// January.
        /// </summary>
        private bool SMSSent(string date)
        {
            if (string.IsNullOrEmpty(date)) return false;
            return Convert.ToDateTime(date).Year == DateTime.Now.Year;
        }

        /// <summary>
        /// Due dates from this year, or from two or more years back, are rejected. A date from last
        /// year, or from a later year, is moved by CalculateDate and kept when it lies between
        /// _selectFrom and _selectTo inclusive. Example: in 2025, with a window from 1 November
        /// 2025 to 1 January 2026, 15 November 2024 has the same month as the start, moves to 15
        /// November 2025, and is kept.
        /// </summary>
        private bool CompareDate(string dueDate)
        {
            if (string.IsNullOrEmpty(dueDate)) return false;

            var date = Convert.ToDateTime(dueDate);
            var years = DateTime.Now.Year - date.Year;
            if (years == 0 || years > 1) return false;
            date = ReminderListItem.CalculateDate(_selectFrom, _selectTo, date);
            return DateTime.Compare(date, _selectFrom) >= 0 && DateTime.Compare(date, _selectTo) <= 0;
        }

        /// <summary>
        /// Gives the same moved date that the row will show, so that the list order matches the Due
        /// Date column.
        /// </summary>
        private DateTime DueDateTime(VehicleDetailDto vehicle)
        {
            var date = Convert.ToDateTime( _filterBy == RemainderEnum.MOT ? vehicle.MOTdate : vehicle.Servicedate);
            return ReminderListItem.CalculateDate(_selectFrom, _selectTo, date);
        }

        private void SetSendChecked(bool state)
        {
            foreach (var item in ReminderList)
            {
                item.SendMesage = state;
            }
        }

        /// <summary>
        /// Unticking reloads the list, so each Sent mark is read again from the stored records.
        /// Ticking marks every row as sent on screen only, without saving.
        /// </summary>
        private void SetSentChecked(bool state)
        {
            if (!state)
            {
                UpdateRemainderList(_selectFrom, _selectTo);
            }
            else
            {
                foreach (var item in ReminderList)
                {
                    item.SentMesage = state;
                }
            }
        }
        #region Properties

        public bool IsEnableMessage
        {
            get => GetValue<bool>(nameof(IsEnableMessage));
            set => SetValue(value, nameof(IsEnableMessage));
        }
        public string SendMessage
        {
            get => GetValue<string>(nameof(SendMessage));
            set
            {
                // The sender is updated before the stored value, so the next send uses the new
                // text.
                _sendSMS.SendMessage = value;
                SetValue(value, nameof(SendMessage));
            }
        }

        public bool IsSendChecked
        {
            get => GetValue<bool>(nameof(IsSendChecked));
            set => SetValue(value, nameof(IsSendChecked));
        }

        public bool IsSentChecked
        {
            get => GetValue<bool>(nameof(IsSentChecked));
            set => SetValue(value, nameof(IsSentChecked));
        }

        /// <summary>
        /// Exposed so the parent can pass the chosen phone to the sender.
        /// </summary>
        public SendSMSViewModel SendSMS => _sendSMS;
        #endregion
    }
}
