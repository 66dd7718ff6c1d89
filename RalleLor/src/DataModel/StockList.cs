/*
 * Stores parts in the "StockList" table; AddNew saves through SetItem, keeps the returned id on
 * the item and reports whether Items holds a row with it.
 */
namespace RalleLor.DataModel
{
    using JaldeDor;
    using JaldeDor.SQLDatabase;
    using RalleLor.Products.Parts;

    using System.Linq;
    using System.Threading.Tasks;

    public partial class StockList : DatabaseModel<StockItemDto>
    {
        public StockList(IJaldeDor database) : base("StockList", database) { }
        public override async Task<bool> AddNew(StockItemDto item)
        {
            item.ID = await SetItem(item);
            return Items.Any(i => i.ID == item.ID);
        }
    }
}
