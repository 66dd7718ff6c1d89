/*
 * Extends StockList with a save method typed to stock rows and queries over its loaded Items: by
 * supplier name, and grouped by group name or by part number.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using JaldeDor;
using JaldeDor.SQLDatabase;
using RalleLor.Products.Parts;
using RalleLor.Products.Supplier;

namespace RalleLor.DataModel
{
  public partial class StockList
  {
      /// <summary>
      /// Only a StockItemDto is saved. Any other IPart throws InvalidCastException.
      /// </summary>
      public async Task<int> SetPart ( IPart part )
      { 
        // accept the StockItemDto element only for push
        if ( part is StockItemDto stockItem ) return await SetItem(stockItem);

        throw new System.InvalidCastException($"{ part.GetType().FullName } is not allowed");
      }

      public IEnumerable<StockItemDto> GetItems ( string supplierName )
      {
        // Both sides are trimmed and upper-cased, so " acme " matches "ACME".
        return Items.Where ( i => i.SupplierName.Trim().ToUpper() == supplierName.Trim().ToUpper());
      }

      /// <summary>
      /// Each distinct GroupName becomes a key, mapped to all rows that share it.
      /// </summary>
      public Dictionary<string, List<StockItemDto>> GetGroupNames () 
      { 
        return Items
          .GroupBy ( x => x.GroupName )
          .ToDictionary ( x => x.Key, x => x.ToList ());
      }

      public Dictionary<string, List<StockItemDto>> GetPartNumber () 
      { 
        return Items
          .GroupBy ( x => x.PartNumber )
          .ToDictionary ( x => x.Key, x => x.ToList ());
      }
  }

  public class StockItemDto : StockItem, IDataRow
  {
    [Description("PRIMARY KEY")]
    [DisplayName("ID")]
    public int ID { get; set; } = -1;
  }
}
