/*
 * Generic base that wraps one table of the database held by a DatabaseItem, building its types by
 * reflection. The table type is constructed from the Database object, and each row read from that
 * table is wrapped in an item type constructed from the row. UpdateCollection replaces Items with
 * newly built items, and Apply writes back those that report a change.
 */
using JaldeDor.SQLDatabase;
using NNViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JaldeDor
{
    public abstract class TableList<tableT, modelT, itemT> where tableT : class, IDatabaseModel<modelT> where modelT : class, IDataRow where itemT : class, ITableItem<modelT>
    {
        protected TableList(DatabaseItem databaseItem)
        {
            DatabaseInterface = databaseItem;
            // tableT needs a public constructor that takes the database object, or Activator
            // throws. The same holds for itemT with a row argument.
            Table = Create<tableT>(DatabaseInterface.Database);
        }

        public virtual async void Apply()
        {
            foreach (itemT item in Items.Where(x => x.HasChanged()))
            {
                await SetItem(item.GetItem());
            }
        }

        public async Task<int> SetItem<T>(T item)
        {
			// A value that is not a modelT is not written, and -1 is returned.
			if (item is modelT model)
			{
                return await Table.SetItem(model);
            }
			return -1;
        }

		public async Task UpdateCollection()
		{
			List<itemT> collection = new List<itemT>();
			IEnumerable<modelT> items = await Table.GetItems();
			foreach (IDataRow datarow in items)
			{
				collection.Add(Create<itemT>(datarow));
			}
			Items = collection;
		}

		public bool HasChanged
		{
			// False while Items is null, that is, before UpdateCollection has run.
			get { return Items?.Any(x => x.HasChanged()) == true; }
		}

		public abstract Task AddNew(modelT item);

		public IEnumerable<itemT> Items { get; private set; }

		public DatabaseItem DatabaseInterface { get; private set; }

		T Create<T>(params object[] arg)
		{
			return (T)Activator.CreateInstance(typeof(T), args: arg);
		}

		public abstract void DeleteItem(itemT value);

		public abstract bool Exists(modelT value);

		public IDatabaseModel<modelT> Table { get; set; }
	}
}
