/*
 * Fills one tab per table of the database behind the selected login entry, each time the element
 * loads. UpdateCollection connects through DatabaseCollection, rebuilds DatabaseTabs from the
 * table names and selects the first tab.
 */
using JaldeDor.SQLDatabase;
using JaldeDor.Views.Databases;
using NNViewModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace JaldeDor
{
    /// <summary>
    /// Shows the tables of the selected login entry's database, one tab each.
    /// </summary>
    public abstract class DatabaseCtrlModel : ElementViewModel
    {
        protected override async void Loaded(object sender, RoutedEventArgs e)
        {
            await UpdateCollection();
        }

        /// <summary>
        /// Without a selected entry the list stays empty.
        /// </summary>
        public async Task UpdateCollection()
        {
            Database = (await DatabaseCollection.Instance.ConnectToSelectedDatabaseItem())?.Database;
            // The list is cleared only after the await, so the old tabs stay shown while
            // connecting. A null Database or TableNames leaves the list empty and SelectedTab
            // null.
            DatabaseTabs.Clear();
            foreach (string tableName in Database?.TableNames ?? Enumerable.Empty<string>())
            {
                DatabaseTabs.Add(new TableEditorViewModel(Database, tableName));
            }
            SelectedTab = DatabaseTabs.FirstOrDefault();
        }

        public IJaldeDor Database { get; private set; }

        public IList<TableEditorViewModel> DatabaseTabs { get; } = new ObservableCollection<TableEditorViewModel>();

        public TableEditorViewModel SelectedTab
        {
            get => GetValue<TableEditorViewModel>();
            set => SetValue(value);
        }
    }
}
