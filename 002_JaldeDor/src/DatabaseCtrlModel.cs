using JaldeDor.SQLDatabase;
using JaldeDor.Views.Databases;
using NNViewModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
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
        /// Without a selected entry the list stays empty. A table whose rows can't be read from the
        /// entry's database is left out: a server also lists tables of other databases that every
        /// user can see, such as those of MariaDB's performance_schema.
        /// </summary>
        public async Task UpdateCollection()
        {
            Database = (await DatabaseCollection.Instance.ConnectToSelectedDatabaseItem())?.Database;
            DatabaseTabs.Clear();
            foreach (string tableName in Database?.TableNames ?? Enumerable.Empty<string>())
            {
                try
                {
                    DatabaseTabs.Add(new TableEditorViewModel(Database, tableName));
                }
                catch (DbException)
                {
                }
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
