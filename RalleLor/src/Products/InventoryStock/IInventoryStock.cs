/*
 * Declares where a part is stocked and who supplies it. These are the same five properties that
 * IPart starts with.
 */
namespace RalleLor.Products.InventoryStock
{
    public interface IInventoryStock
    {
        string GroupName { get; set; }
        string Location { get; set; }
        int SupplierID { get; set; }
        string SupplierName { get; set; }
        string PartNumber { get; set; }
    }
}
