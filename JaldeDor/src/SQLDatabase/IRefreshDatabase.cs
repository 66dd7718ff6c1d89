using System.Threading.Tasks;

namespace JaldeDor.SQLDatabase
{
    /// <summary>
    /// Shared by models that reload from the database; IsBusy lets callers avoid starting a refresh
    /// while one is still running.
    /// </summary>
    public interface IRefreshDatabase
    {
        /// <summary>
        /// Gets a value indicating whether this instance is busy.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is busy; otherwise, <c>false</c>.
        /// </value>
        bool IsBusy { get; }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        Task Refresh();
    }
}
