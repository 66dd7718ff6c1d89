/*
 * View models for a parts and stock screen. PartsViewModel lists suppliers, and whenever the
 * selected supplier changes it reloads that supplier's stock items, wrapping each one in a
 * PartViewModel; Apply saves every part whose edited values differ from the item it wraps. Adding
 * a part opens an AddPartViewModel dialog, which offers supplier, group and part-number lists from
 * the data tables; once it closes, its GetStockItem builds the item that PartsViewModel saves and
 * may list. PartViewModel copies an IPart in on construction and back out in GetPart, and
 * recomputes the retail price from trade price and mark-up. SearchStockViewModel filters all stock
 * items by case-insensitive prefixes and shows the chosen item's details with its supplier's
 * telephone.
 */
using JaldeDor;
using RalleLor.DataModel;
using RalleLor.Products.Supplier;
using NNViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace RalleLor.Products.Parts
{
    /// <summary>
    /// State for the add-part dialog. The lookups built in Loaded feed both CloseCanExecute and
    /// GetStockItem, so Loaded must run before either can give a real answer.
    /// </summary>
    public class AddPartViewModel : ElementViewModel
    {

        public AddPartViewModel()
        {
        }

        /// <summary>
        /// Suppliers are sorted by name. The two dictionaries come from the stock table and are
        /// kept in fields; their keys become the group and part-number choices, and the part-number
        /// dictionary's lists of existing items are read again later.
        /// </summary>
        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            this.SupplierList = new ObservableCollection<ISupplier>(DataSource.Tables.SupplierDetail.Items.OrderBy(s => s.SupplierName));
            this._partList = DataSource.Tables.StockList.GetGroupNames();
            this.GroupNameList = new ObservableCollection<string>(_partList.Keys);
            this._partNumber = DataSource.Tables.StockList.GetPartNumber();
            this.PartNumberList = new ObservableCollection<string>(_partNumber.Keys);
        }

        /// <summary>
        /// Base idle work waits until Loaded has filled both lists, so it never runs against a
        /// dialog whose choices are still null.
        /// </summary>
        protected override void OnIdle(object sender, EventArgs e)
        {
            if (this.GroupNameList == null || this.SupplierList == null) return;
            base.OnIdle(sender, e);
        }

        /// <summary>
        /// Closing is refused until the lookups exist. It is also refused when the selected
        /// supplier already carries the typed part number: names are compared upper-cased and
        /// trimmed, so an existing entry "abc " and a selected "ABC" count as the same supplier.
        /// The result is stored in IsDirty as well as returned.
        /// </summary>
        protected override bool CloseCanExecute(object parameter)
        {
            if (this._partNumber == null) return false;

            var notStockedBySupplier = true;

            // The null check turns a missing part number into an empty key, because
            // Dictionary.ContainsKey throws on a null key.
            if (_partNumber.ContainsKey(this.PartNumber ?? string.Empty))
                notStockedBySupplier = !_partNumber[this.PartNumber].Any(x => x.SupplierName.ToUpper().Trim().Equals(SupplierName?.ToUpper().Trim()));

            return (base.IsDirty = 
                !string.IsNullOrEmpty(PartNumber) && 
                !string.IsNullOrEmpty(GroupName) && 
                this.SelectedSupplier != null && notStockedBySupplier);
        }

        /// <summary>
        /// DataApplied is set first, so it is already true when the base close runs.
        /// </summary>
        public override void CloseExecute(object parameter)
        {
            base.DataApplied = true;
            base.CloseExecute(parameter);
        }

        public ObservableCollection<ISupplier> SupplierList 
        { 
            get => this.GetValue<ObservableCollection<ISupplier> >();
            set => this.SetValue(value);
        }

        /// <summary>
        /// Assigning null keeps the current supplier, so a supplier cannot be cleared once chosen.
        /// GetStockItem depends on a supplier being present.
        /// </summary>
        public ISupplier SelectedSupplier
        { 
            get => this.GetValue<ISupplier >();
            set => this.SetValue(value ?? this.SelectedSupplier);
        }

        public ObservableCollection<string> GroupNameList
        { 
            get => this.GetValue<ObservableCollection<string> >();
            set => this.SetValue(value);
        }

        public string SelectedGroupName
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public ObservableCollection<string> PartNumberList
        { 
            get => this.GetValue<ObservableCollection<string>>();
            set => this.SetValue(value);
        }

        public string SelectedPartNumber
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        /// <summary>
        /// Read from the selected supplier; null until one is chosen, in which case the match in
        /// CloseCanExecute never finds the supplier.
        /// </summary>
        public string SupplierName { get => this.SelectedSupplier?.SupplierName; }
        public string GroupName
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }
        /// <summary>
        /// Another name for SelectedPartNumber: both read and write the same stored value.
        /// </summary>
        public string PartNumber 
        { 
            get => this.SelectedPartNumber;
            set => this.SelectedPartNumber = value;
        }

        /// <summary>
        /// A new item for the part number. If the part number already exists under another
        /// supplier, the first existing entry supplies its description, location and labour flag
        /// and is itself left as it is. The supplier and group come from this dialog, and stock
        /// counts and prices start at zero.
        /// </summary>
        public StockItemDto GetStockItem(string partNumber)
        {
            // The new item takes its part number from the dialog's PartNumber.
            StockItemDto dto = new StockItemDto { PartNumber = this.PartNumber };
            if (this._partNumber.ContainsKey(partNumber))
            {
                // Only the first existing entry is read, even when several suppliers already carry
                // this part number.
                var stockItem = this._partNumber[partNumber].First();
                dto.Description = stockItem.Description;
                dto.Location = stockItem.Location;
                dto.LabourItem = stockItem.LabourItem;
            }

            // -1 marks an item that has not been saved yet; AddCommandExecute replaces it with the
            // ID returned by SetItem.
            dto.ID = -1;
            dto.GroupName = this.GroupName;
            // The selected supplier must be a SupplierDetailDto; any other ISupplier gives null
            // from the as-cast, and reading ID then throws.
            dto.SupplierID = (this.SelectedSupplier as SupplierDetailDto).ID;
            dto.SupplierName = this.SelectedSupplier.SupplierName;
            dto.MinimumStock = 0;
            dto.MaximumStock = 0;
            dto.ReorderStock = 0;
            dto.QTYinStock = 0;
            dto.QTYDemand = 0;
            dto.UnitTradePrice = 0;
            dto.MarkUp = 0;
            dto.UnitRetailPrice = 0;
            return dto;
        }

        /// <summary>
        /// Filled in Loaded from GetGroupNames; only its keys are used, as the group choices.
        /// </summary>
        private Dictionary<string, List<StockItemDto>> _partList;
        /// <summary>
        /// Maps each part number to the stock items already holding it. CloseCanExecute checks
        /// these items for the selected supplier, and GetStockItem copies fields from the first
        /// one.
        /// </summary>
        private Dictionary<string, List<StockItemDto>> _partNumber;
    }

    /// <summary>
    /// Edits the parts of one supplier at a time. The supplier selection drives the part list,
    /// IsDirty is recomputed on every idle pass, and Apply saves only the changed parts.
    /// </summary>
    public class PartsViewModel : ElementViewModel
    {

        /// <summary>
        /// The collections start empty and are filled in Loaded. Remove's enabled state is
        /// refreshed from OnIdle.
        /// </summary>
        public PartsViewModel()
        {
            this.SupplierList = new ObservableCollection<SupplierItemViewModel>();
            this.PartList = new ObservableCollection<PartViewModel>();
            this.AddCommand = new Command(this.AddCommandExecute);
            this.RemoveCommand = new Command(this.RemoveCommandExecute, this.RemoveCommandCanExecute);
        }

        /// <summary>
        /// "== true" turns a null PartList into false. RaiseCanExecute runs after the base idle
        /// work, so Remove follows the current list count.
        /// </summary>
        protected override void OnIdle(object sender, EventArgs e)
        {
            IsDirty = PartList?.Any(p => p.HasChanged()) == true;
            base.OnIdle(sender, e);
            this.RemoveCommand.RaiseCanExecute();
        }

        /// <summary>
        /// With no suppliers, the selection is left null.
        /// </summary>
        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            foreach (var s in DataSource.Tables.SupplierDetail.Items.OrderBy(s => s.SupplierName))
                this.SupplierList.Add(new SupplierItemViewModel (s));
            this.SelectedSupplier = this.SupplierList.FirstOrDefault();
        }

        /// <summary>
        /// Nothing is reloaded when the base reports no change. A new supplier replaces the whole
        /// part list; a new part selection needs no extra work.
        /// </summary>
        protected override bool PropertyHasChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName)) return false;

            switch (propertyName)
            {
                case nameof(SelectedSupplier):
                    Update(this.SelectedSupplier);
                    break;

                case nameof(SelectedPart):
                    break;
            }
            return true;
        }

        public Command AddCommand { get; }
        /// <summary>
        /// The part is built and saved only when the dialog's awaited result is true. The saved
        /// item is then wrapped and selected only if the stock table lists it for the supplier on
        /// screen.
        /// </summary>
        private async void AddCommandExecute()
        {
            var model = new AddPartViewModel();
            if (await this.ShowDialogAsync(new AddPartView { }, model))
            {
                var dto = model.GetStockItem(model.PartNumber);
                dto.ID = await DataSource.Tables.StockList.SetItem(dto);
                // Listed only when it belongs to the supplier shown.
                if (!DataSource.Tables.StockList.GetItems(this.SelectedSupplier.SupplierName).Contains(dto)) return;
                var part = new PartViewModel (dto);
                this.PartList.Add(part);
                this.SelectedPart = part;
            }
        }

        public Command RemoveCommand { get; }
        /// <summary>
        /// Remove is offered while the list has any entry.
        /// </summary>
        private bool RemoveCommandCanExecute(object parameter) => this.PartList.Count > 0;
        /// <summary>
        /// A parameter that is not a PartViewModel, or whose part is not a StockItemDto, ends
        /// without asking. GetPart first copies the row's current edits into the item that is then
        /// deleted.
        /// </summary>
        private void RemoveCommandExecute(object parameter)
        {
            var vm = parameter as PartViewModel;

            var stockItem = vm?.GetPart() as StockItemDto;
            if (stockItem == null)
                return;
            var result = MessageBox.Show(this.Win, $"Do you want to remove \r\n'{stockItem.SupplierName}->{stockItem.PartNumber}'", "Remove Part number", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // The index is taken before removal so the next selection lands near the removed
                // row. With three parts, removing index 2 leaves a count of 2, so the index is
                // clamped to 1 and the new last row is selected. Removing the only part gives an
                // index of -1, so the selection is not changed.
                var index = this.PartList.IndexOf(vm);
                this.PartList.Remove(vm);
                DataSource.Tables.StockList.DeleteItem(stockItem);
                if (index >= this.PartList.Count)
                    index = this.PartList.Count - 1;
                if (index >= 0 && this.PartList.Count > index)
                    this.SelectedPart = this.PartList[index];
            }
        }

        /// <summary>
        /// Changed parts are saved one at a time in list order, and each save is awaited before the
        /// next starts. GetPart copies the edits into the wrapped item, so that part's HasChanged
        /// turns false and the next OnIdle can clear IsDirty.
        /// </summary>
        protected override async void ApplyExecute(object parameter)
        {
            foreach (var part in this.PartList.Where(p => p.HasChanged()))
                await DataSource.Tables.StockList.SetPart(part.GetPart());
            base.ApplyExecute(parameter);
        }

        /// <summary>
        /// The list is emptied before refilling, so parts of the previous supplier never remain.
        /// The first part is selected, or null when the supplier has none.
        /// </summary>
        private void Update(SupplierItemViewModel supplier)
        {
            this.PartList.Clear();
            foreach (var part in DataSource.Tables.StockList.GetItems(supplier.SupplierName))
                this.PartList.Add(new PartViewModel (part));
            this.SelectedPart = this.PartList.FirstOrDefault();
        }

        public IList<SupplierItemViewModel> SupplierList
        { 
            get => this.GetValue<IList<SupplierItemViewModel> >();
            set => this.SetValue(value);
        }

        public SupplierItemViewModel SelectedSupplier
        { 
            get => this.GetValue<SupplierItemViewModel >();
            set => this.SetValue(value);
        }

        public IList<PartViewModel> PartList
        { 
            get => this.GetValue <IList<PartViewModel> >();
            set => this.SetValue(value);
        }

        public PartViewModel SelectedPart
        { 
            get => this.GetValue<PartViewModel >();
            set => this.SetValue(value);
        }
    }

    /// <summary>
    /// Editable copy of one IPart. It keeps a reference to the source item, and HasChanged compares
    /// the edited values against that item.
    /// </summary>
    public class PartViewModel : ViewModel, IPart
    {
        public PartViewModel(IPart part)
        {
            this.Update(part);
        }

        /// <summary>
        /// Left empty, so no base idle handling runs for each part.
        /// </summary>
        protected override void OnIdle(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// IsBusy is true only while CalculateRetailPrice writes UnitRetailPrice, so that write
        /// returns before the switch and does not start another calculation. Changing any of the
        /// three price fields, including the retail price itself, recalculates the retail price
        /// from trade price and mark-up.
        /// </summary>
        protected override bool PropertyHasChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName)) return false;

            if (this.IsBusy) return true;

            switch (propertyName)
            {
                case nameof(MarkUp):
                case nameof(UnitRetailPrice):
                case nameof(UnitTradePrice):
                    this.CalculateRetailPrice();
                    break;

            }
            return true;
        }

        /// <summary>
        /// _partItem is assigned only after all fields are copied, so HasChanged returns false
        /// while the values are being filled.
        /// </summary>
        private void Update(IPart partItem)
        {
            this.GroupName = partItem.GroupName;
            this.Location = partItem.Location;
            this.SupplierID = partItem.SupplierID;
            this.SupplierName = partItem.SupplierName;
            this.PartNumber = partItem.PartNumber;
            this.LabourItem = partItem.LabourItem;
            this.Description = partItem.Description;
            this.MinimumStock = partItem.MinimumStock;
            this.MaximumStock = partItem.MaximumStock;
            this.ReorderStock = partItem.ReorderStock;
            this.QTYinStock = partItem.QTYinStock;
            this.QTYDemand = partItem.QTYDemand;
            this.UnitTradePrice= partItem.UnitTradePrice;
            this.MarkUp= partItem.MarkUp;
            this.UnitRetailPrice= partItem.UnitRetailPrice;
            this._partItem = partItem;
        }

        /// <summary>
        /// Writes the edited values into the wrapped item and returns that same object, so the
        /// caller's item is changed too. Afterwards HasChanged compares equal and returns false.
        /// </summary>
        public IPart GetPart()
        {
            this._partItem.GroupName = this.GroupName;
            this._partItem.Location = this.Location;
            this._partItem.SupplierID = this.SupplierID;
            this._partItem.SupplierName = this.SupplierName;
            this._partItem.PartNumber= this.PartNumber;
            this._partItem.LabourItem = this.LabourItem;
            this._partItem.Description = this.Description;
            this._partItem.MinimumStock = this.MinimumStock;
            this._partItem.MaximumStock = this.MaximumStock;
            this._partItem.ReorderStock = this.ReorderStock;
            this._partItem.QTYinStock = this.QTYinStock;
            this._partItem.QTYDemand = this.QTYDemand;
            this._partItem.UnitTradePrice= this.UnitTradePrice;
            this._partItem.MarkUp= this.MarkUp;
            this._partItem.UnitRetailPrice = this.UnitRetailPrice;
            return this._partItem;
        }

        /// <summary>
        /// False before any item is wrapped. Otherwise it is true when any of the fifteen copied
        /// fields differs. Strings are compared with Equals, which is ordinal and case-sensitive,
        /// and doubles are compared exactly.
        /// </summary>
        public bool HasChanged()
        {
            if (this._partItem == null) return false;

            return  !_partItem.GroupName.Equals(this.GroupName) ||
                    !_partItem.Location.Equals(this.Location) ||
                     this._partItem.SupplierID != this.SupplierID  ||
                    !_partItem.SupplierName.Equals(this.SupplierName) ||
                    !_partItem.PartNumber.Equals(this.PartNumber) ||
                    _partItem.LabourItem != this.LabourItem  ||
                    !_partItem.Description.Equals(this.Description) ||
                     this._partItem.MinimumStock != this.MinimumStock ||
                     this._partItem.MaximumStock != this.MaximumStock ||
                     this._partItem.ReorderStock != this.ReorderStock ||
                     this._partItem.QTYinStock != this.QTYinStock ||
                     this._partItem.QTYDemand != this.QTYDemand ||
                     this._partItem.UnitTradePrice != this.UnitTradePrice ||
                     this._partItem.MarkUp != this.MarkUp ||
                     this._partItem.UnitRetailPrice != this   .UnitRetailPrice   ;
                
        }

        /// <summary>
        /// With a trade price of 20 and a mark-up of 15, 3 is added and the retail price becomes
        /// 23. A mark-up of zero or less gives a retail price equal to the trade price.
        /// </summary>
        private void CalculateRetailPrice()
        {
            this.IsBusy = true;
            var unitAdd = this.MarkUp > 0 ? this.UnitTradePrice * this.MarkUp / 100 : 0;
            this.UnitRetailPrice = this.UnitTradePrice + unitAdd;
            this.IsBusy = false;
        }

        /// <summary>
        /// The source item shared with whoever supplied it; GetPart writes into it.
        /// </summary>
        private IPart _partItem;

        public string GroupName
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public string Location
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public int SupplierID
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public string SupplierName
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public string PartNumber
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public bool LabourItem
        { 
            get => this.GetValue<bool >();
            set => this.SetValue(value);
        }

        public string Description
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public int MinimumStock
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public int MaximumStock
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public int ReorderStock
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public int QTYinStock
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public int QTYDemand
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public double UnitTradePrice
        { 
            get => this.GetValue<double >();
            set => this.SetValue(value);
        }

        public double MarkUp
        { 
            get => this.GetValue<double >();
            set => this.SetValue(value);
        }

        public double UnitRetailPrice
        { 
            get => this.GetValue<double >();
            set => this.SetValue(value);
        }
    }

    /// <summary>
    /// Searches all stock items. Any change to the three search fields re-filters, and choosing a
    /// result copies its details into the display properties.
    /// </summary>
    public class SearchStockViewModel : ElementViewModel, IPart
    {

        /// <summary>
        /// The first search runs with empty criteria, so every stock item is listed.
        /// </summary>
        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateSearch();
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            // A chosen stock item can be taken, so Select is enabled while there is one.
            this.IsDirty = this.SelectedStockItem != null;
        }

        /// <summary>
        /// Closing is always allowed; selection state goes to IsDirty in OnIdle.
        /// </summary>
        protected override bool CloseCanExecute(object parameter) => true;

        /// <summary>
        /// Returns false when the base reports no change. Each search field re-filters the list,
        /// and a new selection refreshes the details.
        /// </summary>
        protected override bool PropertyHasChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName)) return false;

            switch (propertyName)
            {
                case nameof(SearchPartNumber):
                case nameof(SearchGroupName):
                case nameof(SearchDescription):
                    this.UpdateSearch();
                    break;
                case nameof(SelectedStockItem):
                    this.UpdateView(this.SelectedStockItem);
                    break;
            }
            return true;
        }

        /// <summary>
        /// An empty criterion matches everything. A filled one must be a case-insensitive prefix:
        /// "ab" matches "AB12" but not "XAB". A value shorter than its criterion fails the length
        /// test before Substring runs, so it never matches, and Substring never goes past the end.
        /// All three tests must pass, and the results are sorted by group name.
        /// </summary>
        private void UpdateSearch()
        {            
            this.StockList =  new ObservableCollection< StockItemDto >(DataSource.Tables.StockList.Items.Where(x =>
            {
                var descriptionMatches = string.IsNullOrEmpty(this.SearchDescription);
                var groupNameMatches = string.IsNullOrEmpty(this.SearchGroupName);
                var partNumberMatches = string.IsNullOrEmpty(this.SearchPartNumber);
                
                if (!partNumberMatches && x.PartNumber.Length >= this.SearchPartNumber?.Length)
                    partNumberMatches = x.PartNumber.Substring(0, this.SearchPartNumber.Length).ToUpper() == this.SearchPartNumber.ToUpper();
                
                if (!descriptionMatches && x.Description.Length >= this.SearchDescription?.Length)
                    descriptionMatches = x.Description.Substring(0, this.SearchDescription.Length).ToUpper() == this.SearchDescription.ToUpper();

                if (!groupNameMatches && x.GroupName.Length >= this.SearchGroupName?.Length)
                    groupNameMatches = x.GroupName.Substring(0, this.SearchGroupName.Length).ToUpper() == this.SearchGroupName.ToUpper();

                return partNumberMatches && groupNameMatches && descriptionMatches;
            }).OrderBy(x=> x.GroupName));
            // A single result is selected automatically. Otherwise the previously chosen item is
            // selected again by ID when it is still among the results, and null is selected when
            // it is not.
            this.SelectedStockItem = 
                this.StockList.Count == 1 
                ? this.StockList.First() 
                : this._selectedItem == null
                    ? null
                    : this.StockList.FirstOrDefault(x => x.ID == this._selectedItem.ID);
        }

        /// <summary>
        /// _selectedItem is cleared first, so a null item leaves nothing to restore. It is set
        /// again only after the display fields are filled.
        /// </summary>
        public void UpdateView(StockItemDto item)
        {
            this._selectedItem = null;
            if (item == null)
                return;
            this.GroupName = item.GroupName;
            this.PartNumber = item.PartNumber;
            this.Description = item.Description;
            this.SupplierName = item.SupplierName;
            this.Location = item.Location;
            // The shown price is rounded to two decimals, so 7.456 is shown as 7.46.
            this.Price =  Math.Round (item.UnitRetailPrice, 2);

            this._selectedItem = item;

            // The supplier is found by an exact, case-sensitive name match. When none matches, the
            // phone number is shown as an empty string.
            var supplier = DataSource.Tables.SupplierDetail.Items.FirstOrDefault(s => s.SupplierName.Equals(this.SupplierName));
            this.PhoneNumber = supplier?.Telephone ?? string.Empty;
        }

        /// <summary>
        /// Replaced by a new collection on every search rather than edited in place.
        /// </summary>
        public IList<StockItemDto> StockList
        { 
            get => this.GetValue<IList<StockItemDto>>();
            set => this.SetValue(value);
        }
        public StockItemDto SelectedStockItem
        { 
            get => this.GetValue<StockItemDto >();
            set => this.SetValue(value);
        }

        public string SearchPartNumber
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public string SearchDescription
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public string SearchGroupName
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public string PartNumber
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public string Description
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public string GroupName
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public string Supplier
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public string PhoneNumber
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public string Location
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public double Price
        { 
            get => this.GetValue<double >();
            set => this.SetValue(value);
        }

        #region IPart
        /// <summary>
        /// Of the members in this region, UpdateView sets only SupplierName.
        /// </summary>
        public int SupplierID
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public string SupplierName
        { 
            get => this.GetValue<string >();
            set => this.SetValue(value);
        }

        public bool LabourItem
        { 
            get => this.GetValue<bool >();
            set => this.SetValue(value);
        }

        public int MinimumStock
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public int MaximumStock
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public int ReorderStock
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public int QTYinStock
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public int QTYDemand
        { 
            get => this.GetValue<int >();
            set => this.SetValue(value);
        }

        public double UnitTradePrice
        { 
            get => this.GetValue<double >();
            set => this.SetValue(value);
        }

        public double MarkUp
        { 
            get => this.GetValue<double >();
            set => this.SetValue(value);
        }

        public double UnitRetailPrice
        { 
            get => this.GetValue<double >();
            set => this.SetValue(value);
        }

        #endregion
        /// <summary>
        /// Set at the end of UpdateView and cleared at its start.
        /// </summary>
        private StockItemDto _selectedItem; /* to allow restoring the previous selection after search using 'SearchStockViewModel.UpdateSearch'*/ 
    }
}
