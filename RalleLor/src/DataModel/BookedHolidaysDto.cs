/*
 * Saves holiday bookings in the "BookedHolidays" table and filters them by year. SetItem gives a
 * booking with no reference a new one and saves it. It then reads the stored row back by its id
 * and, if that row lacks the reference, saves again with it. AddNew goes through SetItem and
 * checks Items for the returned id.
 */
namespace RalleLor.DataModel
{
    using JaldeDor;
    using JaldeDor.SQLDatabase;
    using RalleLor.Staff.Holiday;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    public class BookedHolidays : DatabaseModel<BookedHolidayDto>
    {
        public BookedHolidays(IJaldeDor database) : base("BookedHolidays", database) { }
        public override async Task<bool> AddNew(BookedHolidayDto item)
        {
            item.ID = await SetItem(item);
            return Items.Any(i => i.ID == item.ID);
        }

        public override async Task<int> SetItem(BookedHolidayDto value)
        {
            // itemRef keeps the reference to restore on the second save, either the caller's own
            // or the newly built one.
            string itemRef = value.BookedHolidayRef;
            if (string.IsNullOrEmpty(value.BookedHolidayRef))
            {
                value.BookedHolidayRef = itemRef = GetBHOREF;
            }
            int id = await base.SetItem(value);
            BookedHolidayDto item = await GetItem(id);
            if (string.IsNullOrEmpty(item.BookedHolidayRef))
            {
                value.BookedHolidayRef = itemRef;
                await base.SetItem(value);
            }
            
            return id;
        }

        /// <summary>
        /// Keeps bookings whose StartDate falls in the same calendar year as date; month and day
        /// play no part.
        /// </summary>
        public async Task<IEnumerable<BookedHolidayDto>> GetItems(System.DateTime date)
        {
            return (await GetItems()).Where(x => x.StartDate.Year == date.Year);
        }

        private string GetBHOREF => CreateNewRef("BHOREF", "BookedHolidayRef");
    }

    public class BookedHolidayDto : BookedHolidayItem, IDataRow
    {
        [Description("PRIMARY KEY")]
        [DisplayName("ID")]
        public int ID { get; set; } = -1;
    }
}
