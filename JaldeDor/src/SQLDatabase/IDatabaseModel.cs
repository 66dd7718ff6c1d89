using System.Collections.Generic;
using System.Threading.Tasks;

namespace JaldeDor.SQLDatabase
{
    /// <summary>
    /// Typed access to one table: Items holds the loaded rows, while the asynchronous methods read
    /// and write through the database.
    /// </summary>
    public interface IDatabaseModel<TType> : IRefreshDatabase
    {
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        IList<TType> Items { get; }
        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>
        /// The name of the table.
        /// </value>
        string TableName { get; }
        /// <summary>
        /// Adds the new.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        Task<bool> AddNew(TType item);
        /// <summary>
        /// Creates the new ref.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns></returns>
        string CreateNewRef(string prefix, string columnName);
        /// <summary>
        /// Creates the ref.
        /// </summary>
        /// <param name="prefix">The prefix.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        string CreateRef(string prefix, string columnName, int id);
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <returns></returns>
        Task<IEnumerable<TType>> GetItems();
        /// <summary>
        /// Sets the item.
        /// </summary>
        /// <param name="value">The value.</param>
        Task<int> SetItem(TType value);
        /// <summary>
        /// Deletes the item.
        /// </summary>
        /// <param name="value">The value.</param>
        void DeleteItem(TType value);
    }
}
