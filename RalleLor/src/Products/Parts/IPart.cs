/*
 * Declares a part or labour item with its supplier, stock levels and pricing.
 */
namespace RalleLor.Products.Parts
{
    public interface IPart
    {
        string GroupName { get; set; }
        string Location { get; set; }
        int SupplierID { get; set; }
        string SupplierName { get; set; }
        string PartNumber { get; set; }
        bool LabourItem { get; set; }
        string Description { get; set; }
        /// <summary>
        /// The minimum, maximum and reorder levels are separate integers, and nothing here enforces
        /// an order between them.
        /// </summary>
        int MinimumStock { get; set; }
        int MaximumStock { get; set; }
        int ReorderStock { get; set; }
        int QTYinStock { get; set; }
        int QTYDemand { get; set; }
        /// <summary>
        /// Prices are doubles, so sums of them pick up binary floating-point rounding.
        /// </summary>
        double UnitTradePrice { get; set; }
        double MarkUp { get; set; }
        double UnitRetailPrice { get; set; }

    }
}
