using JaldeDor.SQLDatabase;
using NNViewModel;
using System.Data;

namespace JaldeDor.Views.Databases
{
    /// <summary>
    /// One table of a database with its rows. IsSelected marks it for copying.
    /// </summary>
    public class TableEditorViewModel : ElementViewModel
    {
        public TableEditorViewModel()
        {
        }

        public TableEditorViewModel(IJaldeDor database, string tableName)
        {
            TableName = tableName;
            Table = database.ExecuteSQL($"SELECT * FROM {tableName}");
            // The name goes with the rows, because a copy creates its table under it.
            Table.TableName = tableName;
        }

        public string TableName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public DataTable Table
        {
            get => GetValue<DataTable>();
            set => SetValue(value);
        }

        public bool IsSelected
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }
    }
}
