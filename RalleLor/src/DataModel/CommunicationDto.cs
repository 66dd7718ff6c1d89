/*
 * Keeps communication records in the "Communications" table. SetItem fills an empty
 * CommunicationRef from CreateNewRef before handing the row to the base save. AddNew saves through
 * SetItem, stores the returned id on the item and reports whether Items holds a row with that id.
 */
namespace RalleLor.DataModel
{
    using JaldeDor;
    using JaldeDor.SQLDatabase;
    using RalleLor.Communication;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    public class Communications : DatabaseModel<CommunicationDto>
    {
        public Communications(IJaldeDor database) : base("Communications", database) { }

        public override async Task<bool> AddNew(CommunicationDto item)
        {
            item.ID = await SetItem(item);
            return Items.Any(i => i.ID == item.ID);
        }

        public override async Task<int> SetItem(CommunicationDto value)
        {
            if (string.IsNullOrEmpty(value.CommunicationRef))
            {
                value.CommunicationRef = GetComREF;
            }
            return await base.SetItem(value);
        }

        /// <summary>
        /// Calls CreateNewRef on every read, so each use builds a fresh reference.
        /// </summary>
        private string GetComREF => CreateNewRef("ComREF", "CommunicationRef");
    }

    public class CommunicationDto : CommunicationItem, IDataRow
    {
        [Description("PRIMARY KEY")]
        [DisplayName("ID")]
        public int ID { get; set; } = -1;
    }
}
