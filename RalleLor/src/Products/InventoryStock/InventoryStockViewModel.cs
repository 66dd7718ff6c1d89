/*
 * Drives the inventory window, which shows at most one stock list row per inventory row. Add opens
 * the stock search dialog and saves the chosen part to InventoryStocks unless its part number is
 * already there. Remove deletes the inventory row for the selected part and moves the selection.
 * ShowInventory rebuilds the list from both tables on load and after each add, and Remove's
 * availability is re-checked whenever the application goes idle.
 */
namespace RalleLor.Products.InventoryStock
{
    using JaldeDor;
    using RalleLor.DataModel;
    using RalleLor.Products.Parts;
    using NNViewModel;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;

    public class InventoryStockViewModel : ElementViewModel
    {
        public InventoryStockViewModel()
        {
            // The access level is read once, when the view model is created.
            AccessLevel = DataSource.AccessLevel;
            AddCommand = new Command(AddCommandExecute);
            RemoveCommand = new Command(RemoveCommandExecute, RemoveCommandCanExecute);

            StockList = new ObservableCollection<StockItemDto>();
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            ShowInventory();
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            RemoveCommand.RaiseCanExecute();
            base.OnIdle(sender, e);
        }

        #region Commands

        public Command AddCommand { get; }
        private async void AddCommandExecute(object param)
        {
            SearchStockViewModel searchStockViewModel = new SearchStockViewModel();
            bool result = await ShowDialogAsync(new SearchStockView(), searchStockViewModel);
            if (result && searchStockViewModel.SelectedStockItem != null)
            {
                // A part whose number is already in the inventory is not added again.
                if (DataSource.Tables.InventoryStocks.Items.Any(i => i.PartNumber.Equals(searchStockViewModel.SelectedStockItem.PartNumber))) return;
                InventoryStockItemDto inventory = new InventoryStockItemDto()
                {
                    GroupName = searchStockViewModel.SelectedStockItem.GroupName,
                    Location = searchStockViewModel.SelectedStockItem.Location,
                    SupplierID = searchStockViewModel.SelectedStockItem.SupplierID,
                    SupplierName = searchStockViewModel.SelectedStockItem.SupplierName,
                    PartNumber = searchStockViewModel.SelectedStockItem.PartNumber
                };

                // After saving, the list is rebuilt and the new row is selected by group and part
                // number, ignoring case. If the row shown for that part has a different group,
                // nothing is selected.
                await DataSource.Tables.InventoryStocks.SetItem(inventory);
                ShowInventory();
                SelectedStockItem = StockList.FirstOrDefault(s => s.GroupName.Equals(inventory.GroupName, StringComparison.InvariantCultureIgnoreCase) && s.PartNumber.Equals(inventory.PartNumber, StringComparison.InvariantCultureIgnoreCase));
            }
        }

        public Command RemoveCommand { get; }
        private bool RemoveCommandCanExecute(object param) => param != null;
        private void RemoveCommandExecute(object param)
        {
            if (!(param is StockItemDto stockItem)) return;

            if (MessageBox.Show($"Remove {stockItem.GroupName} - {stockItem.PartNumber} from list?", "Stock list", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return;

            // The index is taken before removal so the selection can stay in place. Removing the
            // last of three rows (index 2) leaves two, the index drops to 1 and that row is
            // selected; removing the only row gives -1 and a null selection.
            int index = StockList.IndexOf(stockItem);
            DataSource.Tables.InventoryStocks.DeleteItem(stockItem);
            StockList.Remove(stockItem);
            if(StockList.Count <= index)
            {
                --index;
            }
            SelectedStockItem = index >= 0 && StockList.Count > index ? StockList[index] : null;
        }

        protected override bool CloseCanExecute(object parameter) => true;

        #endregion

        public IList<StockItemDto> StockList
        {
            get => GetValue<IList<StockItemDto>>();
            set => SetValue(value);
        }

        public StockItemDto SelectedStockItem
        {
            get => GetValue<StockItemDto>();
            set => SetValue(value);
        }

        private void ShowInventory()
        {
            StockList.Clear();
            foreach (var item in DataSource.Tables.InventoryStocks.Items)
            {
                // Several stock rows can share a part number; the one with the highest
                // UnitRetailPrice is shown, and inventory rows with no matching stock row are left
                // out.
                IEnumerable<StockItemDto> stocks = DataSource.Tables.StockList.Items.Where(s => s.PartNumber.Equals(item.PartNumber)).OrderByDescending(v => v.UnitRetailPrice);
                if (stocks != null && stocks.Count() > 0)
                {
                    StockList.Add(stocks.First());
                }
            }
        }
    }
}
