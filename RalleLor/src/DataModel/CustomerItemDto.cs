/*
 * Stores customer details in the "CustomerDetails" table and finds a customer by CustomerRef.
 * SetItem gives a customer with no reference a new one and saves it. It then reads the stored row
 * back by id and, if the stored CustomerRef is empty, writes the row again with the reference.
 * AddNew saves through SetItem and checks Items for the returned id.
 */
namespace RalleLor.DataModel
{
    using JaldeDor;
    using JaldeDor.SQLDatabase;
    using RalleLor.Custormer;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;

    public class CustomerDetails : DatabaseModel<CustomerDetailDto>
    {
        public CustomerDetails(IJaldeDor database) : base("CustomerDetails", database) { }

        /// <summary>
        /// Exact, case-sensitive match on CustomerRef; returns null when no customer has that
        /// reference.
        /// </summary>
        public CustomerDetailDto GetItem(string customerRef) => Items.FirstOrDefault(i => i.CustomerRef.Equals(customerRef));

        public override async Task<bool> AddNew(CustomerDetailDto item)
        {
            item.ID = await SetItem(item);
            return Items.Any(i => i.ID == item.ID);
        }

        public override async Task<int> SetItem(CustomerDetailDto value)
        {
            // Holds the caller's reference, or the generated one, so it can be written again if
            // the stored row comes back without it.
            string customerRef = value.CustomerRef;
            if (string.IsNullOrEmpty(value.CustomerRef))
            {
                value.CustomerRef = customerRef = GetCREF;
            }
            int id = await base.SetItem(value);
            CustomerDetailDto item = await GetItem(id);
            if (string.IsNullOrEmpty(item.CustomerRef))
            {
                value.CustomerRef = customerRef;
                await base.SetItem(value);
            }
            return id;
        }

        private string GetCREF =>  CreateNewRef("CREF", "CustomerRef");
    }

    public class CustomerDetailDto : CustomerItem, IDataRow
    {
        [Description("PRIMARY KEY")]
        [DisplayName("ID")]
        public int ID { get; set; } = -1;
    }
}
