namespace RalleLor.DataModel
{
    using JaldeDor;
    using JaldeDor.SQLDatabase;
    using RalleLor.Products.InventoryStock;

    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Inventory list table, one row per part number added.
    /// </summary>
    public class InventoryStocks : DatabaseModel<InventoryStockItemDto>
    {
        public InventoryStocks(IJaldeDor database) : base("InventoryStocks", database) { }
        public override async Task<bool> AddNew(InventoryStockItemDto item)
        {
            item.ID = await SetItem(item);
            return Items.Any(i => i.ID == item.ID);
        }

        /// <summary>
        /// Finds the inventory row by part number, as the inventory window matches its stock row,
        /// so an edit of the part's group does not lose it. If none matches, null is passed to the
        /// base delete.
        /// </summary>
        public void DeleteItem(StockItemDto stock)
        {
            InventoryStockItemDto stockItemDto = Items.FirstOrDefault(s => s.PartNumber.Equals(stock.PartNumber));
            base.DeleteItem(stockItemDto);
        }
    }

    public class InventoryStockItemDto : InventoryStockItem, IDataRow
    {
        /// <summary>
        /// Stays -1 until AddNew stores the ID returned by SetItem.
        /// </summary>
        [Description("PRIMARY KEY")]
        [DisplayName("ID")]
        public int ID { get; set; } = -1;
    }
}
