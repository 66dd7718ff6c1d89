/*
 * Stores sent-reminder records in the "RemindersSent" table. It sets no reference of its own, so
 * AddNew just saves through SetItem, keeps the returned id on the item and checks Items for it.
 */
namespace RalleLor.DataModel
{
    using JaldeDor;
    using JaldeDor.SQLDatabase;

    using RalleLor.Communication.CustomerReminder;

    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;

    public class RemindersSent : DatabaseModel<ReminderSentDto>
    {
        public RemindersSent(IJaldeDor database) : base("RemindersSent", database) { }
        public override async Task<bool> AddNew(ReminderSentDto item)
        {
            item.ID = await SetItem(item);
            return Items.Any(i => i.ID == item.ID);
        }
    }
    public class ReminderSentDto : RemindersSentItem, IDataRow
    {
        [Description("PRIMARY KEY")]
        [DisplayName("ID")]
        public int ID { get; set; } = -1;
    }
}
