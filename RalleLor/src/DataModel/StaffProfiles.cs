using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using JaldeDor;
using JaldeDor.SQLDatabase;
using RalleLor.Staff;

namespace RalleLor.DataModel
{
  public class StaffProfiles : DatabaseModel<StaffProfileDto>
  {
    public StaffProfiles ( IJaldeDor database ) : base("StaffProfiles", database )
      {
      }

      /// <summary>
      /// Reports success only when Items holds a row with the ID that SetItem returned; that ID is
      /// also written back onto the item.
      /// </summary>
      public override async Task<bool> AddNew ( StaffProfileDto item )
      {
        item.ID = await SetItem(item);
   
        return Items.Any(i => i.ID == item.ID);
      }
      
      public override async Task<int> SetItem ( StaffProfileDto value )
      { 
        // set the staff profile reference( add a key if required )
        var itemRef = value.StaffProfileRef;

        // A blank reference gets a new SPREF key before the first write.
        if (string.IsNullOrEmpty(value.StaffProfileRef)) 
        { 
          itemRef = value.StaffProfileRef = GetSPREF; 
        }

        var id = await base.SetItem(value);

        // update the record if required
        var newValue = await GetItem(id);

        // If the stored row came back without a reference, write again with the key kept in
        // itemRef.
        if ( string.IsNullOrEmpty (newValue.StaffProfileRef)) 
        {
          value.StaffProfileRef = itemRef;
          await base.SetItem ( value );
        }

        // The returned ID is the one of the first write; a later write keeps it.
        return id;
      }

  private string GetSPREF => CreateNewRef("SPREF", "StaffProfileRef");

  }

  
  /// <summary>
  /// Manage Dto for <see cref="StaffProfileItem"/>
  /// </summary>
  public class StaffProfileDto : StaffProfileItem, IDataRow
  {
    [Description("PRIMARY KEY")]
    [DisplayName("ID")]
    public int ID { get; set; } = -1;
  }
}
