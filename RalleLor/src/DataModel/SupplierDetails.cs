/*
 * Stores supplier records in the "SupplierDetails" table through the shared database model.
 */
using JaldeDor.SQLDatabase;
using RalleLor.Products.Supplier;
using JaldeDor;
using System.Threading.Tasks;
using System.Linq;
using System.ComponentModel;

namespace RalleLor.DataModel
{
  public class SupplierDetails : DatabaseModel<SupplierDetailDto>
  {
    public SupplierDetails ( IJaldeDor database ) : base("SupplierDetails", database )
      {
      }
      

      /// <summary>
      /// The returned ID is copied onto the item, and success means Items now holds a row with that
      /// ID.
      /// </summary>
      public override async Task<bool> AddNew ( SupplierDetailDto item )
      {
        item.ID = await SetItem(item);

        return Items.Any(i => i.ID == item.ID);
      }
  }

  public class SupplierDetailDto : SupplierItem, IDataRow 
  {
    [Description("PRIMARY KEY")]
    [DisplayName("ID")]
    public int ID { get; set; } = -1;
  }
}
