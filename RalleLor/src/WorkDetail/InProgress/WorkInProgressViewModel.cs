/*
 * Lists booked jobs for the in-progress screen, one entry per work number with the newest first,
 * and opens a job's worksheet as a dialog. Update rebuilds the list when the view loads, whenever
 * IsShowAll changes, and after a worksheet dialog returns true. Paid jobs are hidden unless
 * IsShowAll is set.
 */
using NNViewModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using RalleLor.DataModel;
using RalleLor.WorkDetail.WorkSheet;

namespace RalleLor.WorkDetail.InProgress
{
    public class WorkInProgressViewModel : ElementViewModel
    {
        public WorkInProgressViewModel()
        {
            OpenInvoiceCommand = new Command(OpenInvoiceCommandExecute);
        }

        public IList<WorkDetailDto> WorkList { get; } =
            new ObservableCollection<WorkDetailDto>();
        public Command OpenInvoiceCommand { get; }
        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            Update();
        }
        public bool IsShowAll
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        protected override bool PropertyHasChanged(string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName))
            {
                return false;
            }
            switch (propertyName)
            {
                case nameof(IsShowAll):
                    Update();
                    break;
            }
            return true;
        }

        private async void OpenInvoiceCommandExecute(object param)
        {
            // The command parameter must be a work line. A job with no matching booking opens
            // nothing.
            if (!(param is WorkDetailDto workDetail))
            {
                return;
            }
            BookAppointmentDto bookAppointment = DataSource.Tables.BookAppointments.GetAppointment(workDetail);
            if (bookAppointment == null)
            {
                return;
            }
            // Only a dialog that returns true refreshes the list, so the invoice number and paid
            // state shown stay current.
            if (await this.ShowDialogAsync(new WorksheetView(), new WorksheetViewModel(workDetail, bookAppointment)))
            {
                Update();
            }
        }

        private void Update()
        {
            WorkList.Clear();
            // DistinctBy keeps the first line per work number in table order, and those lines are
            // then sorted by their own date, newest first.
            foreach (WorkDetailDto dto in DataSource.Tables.WorkDetail.Items.DistinctBy(x => x.WorkNumber).OrderByDescending(c=>c.WorkDateTime))
            {
                // Only jobs with a booking are listed. A job with no invoice counts as unpaid and
                // stays visible.
                if (DataSource.Tables.BookAppointments.Items.Any(a => a.WorkNumber.Equals(dto.WorkNumber)))
                {
                    InvoiceDto invoice = DataSource.Tables.CustomerInvoice.Items.FirstOrDefault(c => c.WorkNumber.Equals(dto.WorkNumber));
                    if (!IsShowAll && invoice?.InvoicePaid == true)
                    {
                        continue;
                    }
                    // The invoice number and paid flag are written onto the table's own line
                    // objects before they are shown.
                    dto.InvoiceNumber = invoice?.InvoiceNumber;
                    dto.InvoicePaid = invoice?.InvoicePaid ?? false;
                    WorkList.Add(dto);
                }
            }
        }

    }
}
