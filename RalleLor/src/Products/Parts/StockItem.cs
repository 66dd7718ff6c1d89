/*
 * Describes a part in the stock list: supplier, group, location, stock levels, description, and
 * trade, mark-up and retail prices. String fields default to empty, so a new item can be compared
 * by PartNumber or GroupName without a null check. ShowInventory uses UnitRetailPrice to pick
 * among rows that share a part number.
 */
namespace RalleLor.Products.Parts
{
    using System.ComponentModel;
    public class StockItem : IPart
    {
        [Description("Supplier ID")]
        public int SupplierID { get; set; }
        [Description("Labour Item")]
        public bool LabourItem { get; set; }

        [Description("Group Name")]
        public string GroupName { get; set; } = string.Empty;
        [Description("Location")]
        public string Location { get; set; } = string.Empty;
        [DisplayName("Supplier Name")]
        public string SupplierName { get; set; } = string.Empty;
        [Description("Part Number")]
        public string PartNumber { get; set; } = string.Empty;

        [Description("Minimum Stock")]
        public int MinimumStock { get; set; }
        [Description("Maximum Stock")]
        public int MaximumStock { get; set; }
        [Description("Reorder Stock")]
        public int ReorderStock { get; set; }
        [Description("Qty in Stock")]
        public int QTYinStock { get; set; }
        [Description("Qty Demand")]
        public int QTYDemand { get; set; }

        [Description("Description")]
        public string Description { get; set; } = string.Empty;

        [Description("Unit Trade Price")]
        public double UnitTradePrice { get; set; }
        [Description("Mark Up")]
        public double MarkUp { get; set; }
        [Description("Ubit Retail Price")]
        public double UnitRetailPrice {get;set;}
    }
}
