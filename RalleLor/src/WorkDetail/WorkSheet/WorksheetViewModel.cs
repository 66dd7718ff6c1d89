/*
 * Drives the job sheet for one booked appointment. On load it finds the customer and vehicle,
 * copies the booking's fields, and reads the job's stored work lines into three fixed charge lines
 * (sundries, labour, MOT) plus a grid of part rows padded to 15. The fields _sundries, _labour,
 * _mot and _rootWorkDetail are shared by the change check, the save and the invoice, so
 * UpdateWorkDetails must run before any of them. Editing a charge or a row recomputes the totals.
 * Apply, or the invoice command when HasChanged, writes the vehicle, the advice and the lines
 * back, stamping each line with staff, vehicle, customer and a work number that is also copied
 * onto the appointment. GetInvoice then finds or builds the invoice from the root line.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using JaldeDor.LoginInfo;
using RalleLor.Appointment;
using RalleLor.Custormer.Invoice;
using RalleLor.DataModel;
using CynoRel;
using CynoRel.Editor;
using NNViewModel;

namespace RalleLor.WorkDetail.WorkSheet
{
    public class WorksheetViewModel : ElementViewModel, IBookAppointment
    {
        /// <summary>
        /// This name is passed both to the skin template lookup and to the skin editor for this
        /// sheet.
        /// </summary>
        private const string SHEET = "WorkSheet";
        /// <summary>
        /// When this constructor is used on its own, no root line is given, so UpdateWorkDetails
        /// later falls back to the sundries placeholder as the root.
        /// </summary>
        public WorksheetViewModel(BookAppointmentDto bookAppointmentDto)
        {
            _bookAppointmentDto = bookAppointmentDto;
            JobSheetCollection = new ObservableCollection<JobSheetItem>();
            InvoiceCommand = new Command(InvoiceCommandExecute, InvoiceCommandCanExecute);
            AccessLevel = DataSource.AccessLevel;
        }
        /// <summary>
        /// The given work line becomes the root that GetInvoice uses to find or start the invoice.
        /// If its WorkNumber is empty, the first line saved replaces it.
        /// </summary>
        public WorksheetViewModel(WorkDetailDto workDetailDto, BookAppointmentDto bookAppointmentDto)
            : this(bookAppointmentDto)
        {
            _rootWorkDetail = workDetailDto;
        }
        #region Commands
        public Command InvoiceCommand { get; }
        /// <summary>
        /// The invoice stays disabled until both staff names are set and the job has a work number.
        /// OnIdle re-evaluates this on every idle pass.
        /// </summary>
        private bool InvoiceCommandCanExecute()
        {
            return !string.IsNullOrEmpty(Mechanic) &&
                   !string.IsNullOrEmpty(MOTCompletedBy) &&
                   !string.IsNullOrEmpty(WorkNumber);
        }

        /// <summary>
        /// Saving first means the invoice is built from stored lines. The sheet closes only when
        /// the invoice dialog is applied as paid.
        /// </summary>
        private async void InvoiceCommandExecute()
        {
            // HasChanged is false while either staff name is empty, but CanExecute already
            // requires both names. Here it therefore saves only on a real edit to the charges, the
            // advice or the rows.
            if (HasChanged())
            {
                await SaveWorkDetails();
            }
            InvoiceViewModel model = new InvoiceViewModel(GetInvoice());
            InvoicePaid = await this.ShowDialogAsync(new InvoiceView(), model) && model.InvoicePaid;
            if (InvoicePaid)
            {
                Close();
            }
        }

        #endregion
        #region Properties
        public IList<JobSheetItem> JobSheetCollection { get; }

        /// <summary>
        /// This is the skin editor that renders the sheet with this view model as its data context.
        /// It is created in Loaded, so it is null before that.
        /// </summary>
        public SkinEditorViewModel EditorContext
        {
            get => GetValue<SkinEditorViewModel>();
            set => SetValue(value);
        }

        public string CustomerName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public CustomerDetailDto CustomerItem
        {
            get => GetValue<CustomerDetailDto>();
            set => SetValue(value);
        }
        public VehicleDetailDto VehicleItem
        {
            get => GetValue<VehicleDetailDto>();
            set => SetValue(value);
        }
        public string AppointmentRef
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string CustomerRef
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string VehicleRef
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string WorkNumber
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public DateTime AppointmentDateTime
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }
        public string FirstName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string Surname
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string Postcode
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string Mobile
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string RegNumber
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string Summary
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string Advice
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string Mileage
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public DateTime MOTdateTime
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }
        public DateTime ServicedateTime
        {
            get => GetValue<DateTime>();
            set => SetValue(value);
        }
        public double Total
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        public double TotalDue
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        public double Sundries
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        public double Labour
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        public double MOT
        {
            get => GetValue<double>();
            set => SetValue(value);
        }
        public string MOTCompletedBy
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string Mechanic
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Only the invoice command sets this. It is true when the invoice dialog returned true and
        /// its model reports the invoice as paid.
        /// </summary>
        public bool InvoicePaid { get; private set; }

        #endregion
        #region Methods

        /// <summary>
        /// Writes the sheet's work number, date, registration, summary and advice onto the held
        /// appointment and returns that same instance.
        /// </summary>
        public DataModel.BookAppointmentDto GetBookAppointment()
        {
            _bookAppointmentDto.WorkNumber = WorkNumber;
            _bookAppointmentDto.AppointmentDateTime = AppointmentDateTime;
            _bookAppointmentDto.RegNumber = RegNumber;
            _bookAppointmentDto.Summary = Summary;
            _bookAppointmentDto.Advice = Advice;
            return _bookAppointmentDto;
        }

        /// <summary>
        /// Allocates a new number from the work table only when none is set yet. The number is kept
        /// in WorkNumber, so later calls and saves reuse it.
        /// </summary>
        public string GetWorkNumber()
        {
            if (string.IsNullOrEmpty(WorkNumber))
            {
                WorkNumber = DataSource.Tables.WorkDetail.NewWorkNumber();
            }
            return WorkNumber;
        }

        protected override async void Loaded(object sender, RoutedEventArgs e)
        {
            DataTempladeDto dto = DataSource.Tables.WPFDataTemplades.GetSkin(SHEET);
            // Only administrators may edit the layout, and customers get a disabled sheet here,
            // though OnIdle recomputes SheetEnabled afterwards.
            EditorContext = new SkinEditorViewModel(SHEET, dto, SaveDataTemplate)
            {
                DataContext = this,
                CanEdit = DataSource.AccessLevel == AccesLevelEnum.Administrator,
                SheetEnabled = DataSource.AccessLevel != AccesLevelEnum.Customer
            };
            CustomerItem = DataSource.Tables.Customers.Items.FirstOrDefault(x => x.CustomerRef == _bookAppointmentDto.CustomerRef);
            // When the booking has no VehicleRef, the vehicle is found by registration, and its
            // ref is written back to the booking and stored. Later loads then take the lookup by
            // ref.
            if (string.IsNullOrEmpty(_bookAppointmentDto.VehicleRef))
            {
                VehicleItem = DataSource.Tables.Vehicles.Items.FirstOrDefault(x => x.RegNumber.Equals(_bookAppointmentDto.RegNumber));
                _bookAppointmentDto.VehicleRef = VehicleItem.VehicleRef;
                await DataSource.Tables.BookAppointments.SetItem(_bookAppointmentDto);
            }
            else
            {
                VehicleItem = DataSource.Tables.Vehicles.Items.FirstOrDefault(x => x.VehicleRef.Equals(_bookAppointmentDto.VehicleRef));
            }
            WorkNumber = _bookAppointmentDto.WorkNumber;
            CustomerName = _bookAppointmentDto.FirstName + " " + _bookAppointmentDto.Surname;
            AppointmentDateTime = _bookAppointmentDto.AppointmentDateTime;
            RegNumber = _bookAppointmentDto.RegNumber;
            Summary = _bookAppointmentDto.Summary;
            Advice = _bookAppointmentDto.Advice;
            // This runs before UpdateWorkDetails fills the charges and rows, and UpdateWorkDetails
            // ends with its own UpdateTotalCost call.
            UpdateTotalCost();
            if (!string.IsNullOrEmpty(VehicleItem.MOTdate))
            {
                // Stored dates are text, parsed here with the current culture. SaveWorkDetails
                // writes them back as short date strings in the same culture. Empty text skips the
                // parse and leaves the property unset.
                MOTdateTime = Convert.ToDateTime(VehicleItem.MOTdate);
            }
            if (!string.IsNullOrEmpty(VehicleItem.Servicedate))
            {
                ServicedateTime = Convert.ToDateTime(VehicleItem.Servicedate);
            }
            Mileage = VehicleItem.Mileage;
            // This must come after WorkNumber is set, because the placeholder lines copy it.
            UpdateWorkDetails();
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            if (JobSheetCollection == null)
            {
                return;
            }
            // IsDirty follows HasChanged, so it stays false while either staff name is empty.
            IsDirty = HasChanged();
            InvoiceCommand.RaiseCanExecute();
            // Because && binds tighter than ||, administrators can always edit, Work users only
            // until the job has a work number, and every other level never.
            EditorContext.SheetEnabled = DataSource.AccessLevel == AccesLevelEnum.Administrator ||
                DataSource.AccessLevel == AccesLevelEnum.Work && string.IsNullOrEmpty(WorkNumber);
            base.OnIdle(sender, e);
        }


        protected override bool PropertyHasChanged(string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName))
            {
                return false;
            }
            // Only a change the base accepted gets here. A change to any of the three charges
            // refreshes Total and TotalDue.
            switch (propertyName)
            {
                case nameof(Sundries):
                case nameof(Labour):
                case nameof(MOT):
                    UpdateTotalCost();
                    break;
            }
            return true;
        }

        protected override async void ApplyExecute(object parameter)
        {
            // CloseWait is held true across the awaited save, so the base apply runs only after
            // the save has finished.
            CloseWait = true;
            await SaveWorkDetails();
            base.ApplyExecute(parameter);
            CloseWait = false;
        }

        private BookAppointmentDto _bookAppointmentDto;
        /// <summary>
        /// This is the line that keys the invoice lookup in GetInvoice.
        /// </summary>
        private WorkDetailDto _rootWorkDetail;
        /// <summary>
        /// These are the placeholder lines for the three fixed charges. UpdateWorkDetails sets each
        /// one to either a stored line or an unsaved one priced 0.
        /// </summary>
        private WorkDetailDto _sundries;
        private WorkDetailDto _labour;
        private WorkDetailDto _mot;

        /// <summary>
        /// The editor's new layout goes to the template table or to the layout table according to
        /// its runtime type. Any other type is not stored.
        /// </summary>
        private async void SaveDataTemplate(object parameter)
        {
            ISkinLayoutItem item = EditorContext.NewLayout;
            if (item is DataTempladeDto dataTempladeDto)
            {
                await DataSource.Tables.WPFDataTemplades.SetItem(dataTempladeDto);
            }
            else if (item is SkinLayoutDto skinLayout)
            {
                await DataSource.Tables.SkinLayouts.SetItem(skinLayout);
            }
        }

        private bool HasChanged()
        {
            // Both staff names are required before anything counts as a change.
            if (string.IsNullOrEmpty(MOTCompletedBy) ||
                    string.IsNullOrEmpty(Mechanic))
            {
                return false;
            }
            // Each charge is compared with the price of its placeholder line, and the advice with
            // the booking's. Only when all of them match do the job rows decide.
            if (Sundries == _sundries.UnitPrice &&
                Labour == _labour.UnitPrice &&
                MOT == _mot.UnitPrice &&
                Advice.Equals(_bookAppointmentDto.Advice))
            {
                return JobSheetCollection.Any(j => j.HasChanged());
            }
            return true;
        }
        private async Task SaveWorkDetails()
        {
            // The vehicle's dates and mileage are stored on every save, before the booking and the
            // lines.
            VehicleItem.MOTdate = MOTdateTime.ToShortDateString();
            VehicleItem.Servicedate = ServicedateTime.ToShortDateString();
            VehicleItem.Mileage = Mileage;

            await DataSource.Tables.Vehicles.SetItem(VehicleItem);
            // The booking is rewritten only when its advice differs, and a null Advice is stored
            // as empty.
            if (!_bookAppointmentDto.Advice.Equals(Advice))
            {
                _bookAppointmentDto.Advice = Advice ?? string.Empty;
                await DataSource.Tables.BookAppointments.SetItem(_bookAppointmentDto);
            }

            // A positive charge upserts its line. Zero or less deletes the line, but only if it
            // was stored before (ID > 0), and sets its placeholder back to 0; an unsaved
            // placeholder is left alone.
            if (Sundries > 0)
            {
                _sundries.UnitPrice = Sundries;
                await DataSource.Tables.WorkDetail.SetItem(UpdateWorkDetail(_sundries));
            }
            else
            {
                if (_sundries.ID > 0)
                {
                    DataSource.Tables.WorkDetail.DeleteItem(_sundries);
                    _sundries.UnitPrice = 0;
                }
            }

            if (Labour > 0)
            {
                _labour.UnitPrice = Labour;
                await DataSource.Tables.WorkDetail.SetItem(UpdateWorkDetail(_labour));
            }
            else
            {
                if (_labour.ID > 0)
                {
                    DataSource.Tables.WorkDetail.DeleteItem(_labour);
                    _labour.UnitPrice = 0;
                }
            }

            if (MOT > 0)
            {
                _mot.UnitPrice = MOT;
                await DataSource.Tables.WorkDetail.SetItem(UpdateWorkDetail(_mot));
            }
            else
            {
                if (_mot.ID > 0)
                {
                    DataSource.Tables.WorkDetail.DeleteItem(_mot);
                    _mot.UnitPrice = 0;
                }
            }
            // Rows follow the same rule as the charges. An empty row with a stored line deletes it
            // and is reset to a new line, and a row with content is stamped and upserted.
            foreach (JobSheetItem item in JobSheetCollection)
            {
                WorkDetailDto dto = item.NewValue();
                if (item.IsEmpty())
                {
                    if (dto.ID > 0)
                    {
                        DataSource.Tables.WorkDetail.DeleteItem(dto);
                        item.Update(new WorkDetailDto());
                    }
                }
                else
                {
                    await DataSource.Tables.WorkDetail.SetItem(UpdateWorkDetail(dto));
                }
            }
        }

        /// <summary>
        /// Every saved line passes through here, so all lines of a job share one work number, the
        /// current staff, vehicle and customer, and the time of the save.
        /// </summary>
        private WorkDetailDto UpdateWorkDetail(WorkDetailDto dto)
        {
            dto.MOTCompletedBy = MOTCompletedBy;
            dto.Mechanic = Mechanic;
            dto.VehicleID = VehicleItem.ID;
            dto.VehicleRef = VehicleItem.VehicleRef;
            dto.CarRegNumber = VehicleItem.RegNumber;
            dto.CustomerRef = CustomerItem.CustomerRef;
            dto.CustomerName = CustomerItem.ContactName;
            dto.WorkDateTime = DateTime.Now;
            // The first save on a job without a number allocates one.
            if (string.IsNullOrEmpty(WorkNumber))
            {
                WorkNumber = DataSource.Tables.WorkDetail.NewWorkNumber();
            }
            dto.WorkNumber = WorkNumber;
            // The first line saved without a root work number becomes the root.
            if (string.IsNullOrEmpty(_rootWorkDetail.WorkNumber))
            {
                _rootWorkDetail = dto;
            }
            // The sheet's number is copied to the appointment, which links the job to the booking.
            if (_bookAppointmentDto != null && _bookAppointmentDto.WorkNumber != WorkNumber)
            {
                _bookAppointmentDto.WorkNumber = WorkNumber;
                DataSource.Tables.BookAppointments.SetItem(_bookAppointmentDto);
            }
            return dto;
        }


        /// <summary>
        /// Total covers only sundries and labour. TotalDue adds MOT and the retail price of every
        /// row that Save stores (not empty).
        /// Example: sundries 5, labour 40, MOT 54.85, parts 20 and 10 give Total 45 and TotalDue
        /// 129.85.
        /// </summary>
        private void UpdateTotalCost()
        {
            Total = Sundries + Labour;

            double sum = 0;
            foreach (JobSheetItem item in JobSheetCollection.Where(i => !i.IsEmpty()))
            {
                sum += item.RetailPrice;
            }
            TotalDue = MOT + sum + Total;
        }

        private void UpdateWorkDetails()
        {
            // These build fresh unsaved placeholders. A stored line whose PartNumber equals one of
            // these texts replaces its placeholder, so the strings act as keys.
            _sundries = new WorkDetailDto
            {
                Description = "Sundries",
                PartNumber = "Sundries",
                WorkNumber = WorkNumber,
                Qty = 1,
                DQty = 1,
                UnitPrice = 0
            };
            _labour = new WorkDetailDto
            {
                Description = "Labour",
                PartNumber = "Labour",
                WorkNumber = WorkNumber,
                Qty = 1,
                DQty = 1,
                UnitPrice = 0
            };
            _mot = new WorkDetailDto
            {
                Description = "MOT",
                PartNumber = "MOT",
                WorkNumber = WorkNumber,
                Qty = 1,
                DQty = 1,
                UnitPrice = 0
            };
            // Staff names come from the first stored line that has them. If several stored lines
            // share a charge part number, the last one wins.
            foreach (WorkDetailDto dto in DataSource.Tables.WorkDetail.GetItems(_bookAppointmentDto))
            {
                if (string.IsNullOrEmpty(MOTCompletedBy))
                {
                    MOTCompletedBy = dto.MOTCompletedBy;
                }
                if (string.IsNullOrEmpty(Mechanic))
                {
                    Mechanic = dto.Mechanic;
                }
                if (dto.PartNumber.Equals("Sundries"))
                {
                    _sundries = dto;
                    Sundries = _sundries.UnitPrice;
                }
                else if (dto.PartNumber.Equals("Labour"))
                {
                    _labour = dto;
                    Labour = _labour.UnitPrice;
                }
                else if (dto.PartNumber.Equals("MOT"))
                {
                    _mot = dto;
                    MOT = _mot.UnitPrice;
                }
                else
                {
                    // Any other part number becomes a grid row that calls UpdateTotalCost when it
                    // changes.
                    JobSheetCollection.Add(new JobSheetItem(UpdateTotalCost, dto));
                }
            }
            // The grid is padded with blank rows up to 15. For example, 4 stored part lines get 11
            // blank rows, and 15 or more get none.
            for (int c = JobSheetCollection.Count; c < 15; c++)
            {
                JobSheetCollection.Add(new JobSheetItem(UpdateTotalCost));
            }
            // Without a root from the constructor, the sundries line, stored or placeholder,
            // becomes the root, so GetInvoice always has a line to key on.
            if (_rootWorkDetail == null)
            {
                _rootWorkDetail = _sundries;
            }
            UpdateTotalCost();
        }

        private InvoiceDto GetInvoice()
        {
            // An invoice found by the root line is reused. Otherwise a new unpaid one is built
            // from the customer, the vehicle, and the root line's work number, date and vehicle
            // ID.
            InvoiceDto dto = DataSource.Tables.CustomerInvoice.GetItem(_rootWorkDetail);
            if (dto == null)
            {
                dto = new InvoiceDto
                {
                    InvoiceDateTime = DateTime.Now,
                    PaymentMethod = PaymentMethodEnum.None,
                    InvoicePaid = false,
                    WorkDateTime = _rootWorkDetail.WorkDateTime,
                    WorkNumber = _rootWorkDetail.WorkNumber,
                    CustomerID = CustomerItem.ID,
                    ContactName = CustomerItem.ContactName,
                    Address = CustomerItem.Address,
                    PostCode = CustomerItem.PostCode,
                    Telephone = CustomerItem.Telephone,
                    WorkPhone = CustomerItem.WorkPhone,
                    Mobile = CustomerItem.Mobile,
                    VehicleID = _rootWorkDetail.VehicleID,
                    CarMake = VehicleItem.CarMake,
                    CarModel = VehicleItem.CarModel,
                    RegNumber = VehicleItem.RegNumber,
                    VINnumber = VehicleItem.VINnumber,
                    EngineNumber = VehicleItem.EngineNumber,
                    Mileage = VehicleItem.Mileage
                };
            }
            else if (string.IsNullOrEmpty(dto.WorkNumber))
            {
                // A found invoice with no work number takes the root's.
                dto.WorkNumber = _rootWorkDetail.WorkNumber;
            }
            // Advice always follows the booking, which SaveWorkDetails updates whenever it runs.
            dto.Advice = _bookAppointmentDto.Advice;
            return dto;
        }
        #endregion
    }
}
