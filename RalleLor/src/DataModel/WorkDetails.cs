using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using JaldeDor;
using JaldeDor.SQLDatabase;
using RalleLor.WorkDetail;

namespace RalleLor.DataModel
{
  public class WorkDetails : DatabaseModel<WorkDetailDto>
  {
    public WorkDetails ( IJaldeDor database ) : base("WorkDetails", database )
      {
      }

      /// <summary>
      /// Success means Items holds a row with the ID SetItem returned.
      /// </summary>
      public override async Task<bool> AddNew ( WorkDetailDto item )
      {
        item.ID = await SetItem(item);

        return Items.Any(i => i.ID == item.ID);
      }
      
      public override async Task<int> SetItem ( WorkDetailDto value )
      { 

        // A blank work number gets a new WRK number before storing; an existing one is kept as is.
        if (string.IsNullOrEmpty(value.WorkNumber)) 
        { 
          value.WorkNumber = GetWRK; 
        }

        return await base.SetItem(value);
      }

      /// <summary>
      /// Returns the next available Work Number
      /// </summary>
      /// <returns>the next available work number</returns>
      public string NewWorkNumber ()=> GetWRK;

      /// <summary>
      /// Get a list of work done on a vehicle
      /// </summary>
      /// <param name="vehicle"></param>
      public IEnumerable<WorkDetailDto> GetItems ( VehicleDetailDto vehicle)
      {
        // References are trimmed but compared case-sensitively; newest work comes first.
        return Items.Where ( w => w.VehicleRef.Trim().Equals(vehicle.VehicleRef.Trim())).OrderByDescending ( w => w.WorkDateTime);
      }

      /// <summary>
      /// Get a list of work for an invoice
      /// </summary>
      /// <param name="invoice"></param>
      public IEnumerable<WorkDetailDto> GetItems ( InvoiceDto invoice)
      {
        // Links work to the invoice by trimmed work number, newest first.
        return Items.Where ( w => w.WorkNumber.Trim().Equals(invoice.WorkNumber.Trim())).OrderByDescending ( w => w.WorkDateTime);
      }

      /// <summary>
      /// Get a list of work for a booked appointment
      /// </summary>
      /// <param name="bookAppointmentDto"></param>
      public IEnumerable<WorkDetailDto> GetItems ( BookAppointmentDto bookAppointmentDto)
      {
        // Links work to the appointment by trimmed work number, newest first.
        return Items.Where ( w => w.WorkNumber.Trim().Equals(bookAppointmentDto.WorkNumber.Trim())).OrderByDescending ( w => w.WorkDateTime);
      }

  /// <summary>
  /// Next Work number
  /// </summary>
  private string GetWRK => CreateNewRef("WRK", nameof(WorkDetailDto.WorkNumber));

  }

  /// <summary>
  /// Manage Dto for <see cref="WorkDetailItem"/>
  /// </summary>
  public class WorkDetailDto : WorkDetailItem, IDataRow
  {
    [Description("PRIMARY KEY")]
    [DisplayName("ID")]
    public int ID { get; set; } = -1;
  }
}
