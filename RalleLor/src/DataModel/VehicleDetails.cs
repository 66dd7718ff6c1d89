using JaldeDor.SQLDatabase;
using JaldeDor;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using System;
using System.ComponentModel;
using RalleLor.Vehicle;

namespace RalleLor.DataModel
{
  /// <summary>
  /// manage the VehicleDetails within the application
  /// </summary>
  public class VehicleDetails : DatabaseModel<VehicleDetailDto>
  {
    public VehicleDetails ( IJaldeDor database ) : base("VehicleDetails", database )
      {
      }


      public IEnumerable<VehicleDetailDto>GetCustemerVehicle ( string customerRef )
      {
        // Detached vehicles keep an empty CustomerRef, so a blank reference must return nothing
        // rather than match them.
        if  ( string.IsNullOrEmpty(customerRef) )
          return new List<VehicleDetailDto>();
        // Exact, case-sensitive match on the reference.
        return  Items.Where ( v => v.CustomerRef.Equals(customerRef));
      }

      /// <summary>
      /// Retrieves all vehicle makes within the model 
      /// <returns>IEnumerable of unique vehicle makes otherwise emty list</returns>
      /// </summary>
      public IEnumerable<string> GetVehicleMake()
      { 
        // Makes are trimmed before the empty test and upper-cased, so "Ford" and "FORD " collapse
        // to one entry.
        return Items.Where ( x => !string.IsNullOrEmpty(x.CarMake.Trim()))
          .OrderBy(x => x.CarMake.Trim())
          .Select(x => x.CarMake.ToUpper().Trim()).Distinct();

      }

      /// <summary>
      /// Retrieves vehicle models for the supplied maker
      /// </summary>
      /// <param name="carMake">the amke of the vehicle to retrieve</param>
      /// <returns>A list of unique of models for the supplied vehicle</returns>
      public IEnumerable<string> GetVehicleModel ( string carMake )
      { 
        if ( string.IsNullOrEmpty ( carMake)) return new List<string>();

        // The make is compared ignoring case, so upper-cased values from GetVehicleMake still
        // match; the argument is not trimmed.
        return Items.Where ( x => !string.IsNullOrEmpty(x.CarModel.Trim()) && x.CarMake.Equals(carMake, StringComparison.CurrentCultureIgnoreCase))
                    .OrderBy(x => x.CarModel.Trim())
                    .Select(x => x.CarModel.ToUpper().Trim()).Distinct();
      }

      /// <summary>
      /// Returns null when no vehicle has exactly this reference.
      /// </summary>
      public VehicleDetailDto GetItem ( string vehicleRef )          
       {  return  Items.FirstOrDefault(v => v.VehicleRef.Equals(vehicleRef));  }
      

      public override async Task<bool> AddNew ( VehicleDetailDto item )
      {
        item.ID = await SetItem(item);

        return Items.Any(i => i.ID == item.ID);
      }
      
      public override async Task<int> SetItem ( VehicleDetailDto value )
      { 
        // set the vehicle reference( add a key if required )
        var vehicleRef =  value.VehicleRef;

        // A blank reference gets a new VREF key before the first write.
        if (string.IsNullOrEmpty(value.VehicleRef)) 
        { 
          vehicleRef = value.VehicleRef = GetVREF; 
        }

        var id = await base.SetItem(value);

        // update the record if required
        var newValue = await GetItem(id);

        // If the stored row lacks the reference, write again with the key kept in vehicleRef.
        if ( string.IsNullOrEmpty (newValue.VehicleRef)) 
        {
          value.VehicleRef = vehicleRef;
          await base.SetItem ( value );
        }

        // Returns the ID from the first write.
        return id;
      }


      /// <summary>
      /// Next ID
      /// </summary>
      private string GetVREF => CreateNewRef("VREF", "VehicleRef");
  }

  
  /// <summary>
  /// Manage Dto for <see cref="VehicleItem"/>
  /// </summary>
  public class VehicleDetailDto : VehicleItem, IDataRow
  {
    [Description("PRIMARY KEY")]
    [DisplayName("ID")]
    public int ID { get; set; } = -1;

  }
}
