using System;
using System.Runtime.CompilerServices;
using NNViewModel;
using RalleLor.DataModel;
using RalleLor.Products.Parts;

namespace RalleLor.WorkDetail.WorkSheet
{
    /// <summary>
    /// One part row of the job sheet, editing a copy of its work line. A part comes from stock
    /// through StockCommand, or from a supplier by typing it with the supplier's invoice. A change
    /// of quantity or unit price recomputes the row's retail price and calls back so the sheet's
    /// totals follow.
    /// </summary>
    public class JobSheetItem : ViewModel
    {
        private readonly Action _updateTotalCost;
        private WorkDetailDto _workDetail;

        public JobSheetItem(Action updateTotalCost, WorkDetailDto workDetail = null)
        {
            _updateTotalCost = updateTotalCost;
            Update(workDetail ?? new WorkDetailDto());
            StockCommand = new Command(StockCommandExecute);
        }

        public Command StockCommand { get; }

        /// <summary>
        /// The picked stock part fills the row at its retail price, one of it unless a quantity
        /// is already set.
        /// </summary>
        private async void StockCommandExecute()
        {
            var model = new SearchStockViewModel();
            if (!await ShowDialogAsync(new SearchStockView(), model) || model.SelectedStockItem == null) return;

            PartNumber = model.SelectedStockItem.PartNumber;
            Description = model.SelectedStockItem.Description;
            SupplierInvoice = string.Empty;
            UnitPrice = model.SelectedStockItem.UnitRetailPrice;
            if (Qty <= 0) Qty = 1;
        }

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName)) return false;

            switch (propertyName)
            {
                case nameof(Qty):
                case nameof(UnitPrice):
                    RetailPrice = Qty * UnitPrice;
                    _updateTotalCost?.Invoke();
                    break;
            }
            return true;
        }

        /// <summary>
        /// The line becomes the row's baseline, so HasChanged is false until the next edit.
        /// </summary>
        public void Update(WorkDetailDto workDetail)
        {
            _workDetail = null;
            PartNumber = workDetail.PartNumber;
            Description = workDetail.Description;
            SupplierInvoice = workDetail.SupplierInvoice;
            Qty = workDetail.DQty;
            UnitPrice = workDetail.UnitPrice;
            _workDetail = workDetail;
        }

        public bool HasChanged()
        {
            if (_workDetail == null) return false;

            return PartNumber != _workDetail.PartNumber ||
                   Description != _workDetail.Description ||
                   SupplierInvoice != _workDetail.SupplierInvoice ||
                   Qty != _workDetail.DQty ||
                   UnitPrice != _workDetail.UnitPrice;
        }

        /// <summary>
        /// A row with neither part number nor description is a blank line.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrWhiteSpace(PartNumber) && string.IsNullOrWhiteSpace(Description);
        }

        /// <summary>
        /// Writes the edits into the row's own line and returns it.
        /// </summary>
        public WorkDetailDto NewValue()
        {
            _workDetail.PartNumber = PartNumber ?? string.Empty;
            _workDetail.Description = Description ?? string.Empty;
            _workDetail.SupplierInvoice = SupplierInvoice ?? string.Empty;
            _workDetail.DQty = Qty;
            _workDetail.Qty = (int)Qty;
            _workDetail.UnitPrice = UnitPrice;
            _workDetail.Total = RetailPrice;
            return _workDetail;
        }

        public string PartNumber { get => GetValue<string>(); set => SetValue(value); }
        public string Description { get => GetValue<string>(); set => SetValue(value); }
        public string SupplierInvoice { get => GetValue<string>(); set => SetValue(value); }
        public double Qty { get => GetValue<double>(); set => SetValue(value); }
        public double UnitPrice { get => GetValue<double>(); set => SetValue(value); }
        public double RetailPrice { get => GetValue<double>(); private set => SetValue(value); }
    }
}
