/*
 * Stores appointment rows in the "BookAppointments" table and looks them up by work number.
 * SetItem fills an empty AppointmentRef from CreateNewRef before the base save. AddNew saves
 * through SetItem, keeps the returned id on the item and reports whether Items holds a row with
 * that id.
 */
namespace RalleLor.DataModel
{
    using JaldeDor;
    using JaldeDor.SQLDatabase;
    using System.Linq;
    using System.Threading.Tasks;
    public class BookAppointments : DatabaseModel<BookAppointmentDto>
    {
        public BookAppointments(IJaldeDor database) : base("BookAppointments", database) { }
        public override async Task<bool> AddNew(BookAppointmentDto item)
        {
            item.ID = await SetItem(item);
            return Items.Any(i => i.ID == item.ID);
        }

        public override async Task<int> SetItem(BookAppointmentDto value)
        {
            if (string.IsNullOrEmpty(value.AppointmentRef))
            {
                value.AppointmentRef = GetAppREF;
            }
            return await base.SetItem(value);
        }

        private string GetAppREF => CreateNewRef("AppREF", "AppointmentRef");

        public BookAppointmentDto GetAppointment(WorkDetailDto workDetailDto) => GetAppointment(workDetailDto.WorkNumber);
        public BookAppointmentDto GetAppointment(InvoiceDto invoice) => GetAppointment(invoice.WorkNumber);
        /// <summary>
        /// Returns null for a null or empty work number. Otherwise it returns the first row whose
        /// WorkNumber equals it exactly, or null when none does.
        /// </summary>
        public BookAppointmentDto GetAppointment(string workNumber)
        {
            if (string.IsNullOrEmpty(workNumber)) return null;
            return Items.FirstOrDefault(a => a.WorkNumber.Equals(workNumber));
        }
    }
}
