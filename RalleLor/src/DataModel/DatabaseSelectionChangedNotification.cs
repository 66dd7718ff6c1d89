using JaldeDor;

namespace RalleLor.DataModel
{
    /// <summary>
    /// Sent when another login entry has been selected and connected; the main window moves its
    /// data onto that entry's database.
    /// </summary>
    public class DatabaseSelectionChangedNotification
    {
        public DatabaseItem Item { get; }

        public DatabaseSelectionChangedNotification(DatabaseItem item)
        {
            Item = item;
        }
    }
}
