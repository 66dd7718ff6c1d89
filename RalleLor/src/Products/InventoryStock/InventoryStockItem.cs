/*
 * Holds the fields copied from a stock item when it joins the inventory list; PartNumber links it
 * back to StockList rows.
 */
namespace RalleLor.Products.InventoryStock
{
    using System.ComponentModel;
    public class InventoryStockItem : IInventoryStock
    {
        [Description("Supplier ID")]
        public int SupplierID { get; set; }

        [Description("Group Name")]
        public string GroupName { get; set; } = string.Empty;
        [Description("Location")]
        public string Location { get; set; } = string.Empty;
        [DisplayName("Supplier Name")]
        public string SupplierName { get; set; } = string.Empty;
        [Description("Part Number")]
        public string PartNumber { get; set; } = string.Empty;
    }
}
