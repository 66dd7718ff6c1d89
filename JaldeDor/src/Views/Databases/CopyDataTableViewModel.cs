using NNViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace JaldeDor.Views.Databases
{
    /// <summary>
    /// Copies the ticked tables, with all their rows, into the database of another login entry. A
    /// table missing there is created first; rows are added with new IDs.
    /// </summary>
    public class CopyDataTableViewModel : ElementViewModel
    {
        public void UpdateView(TableEditorViewModel[] tables)
        {
            Tables = tables;
            DatabaseList = new ObservableCollection<DatabaseItem>(DatabaseCollection.Instance.DatabaseItems);
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            IsDirty = TargetDatabase != null && Tables?.Any(t => t.IsSelected) == true;
        }

        /// <summary>
        /// A target that can't be reached gets nothing: its message is shown and the window stays
        /// open.
        /// </summary>
        protected override void ApplyExecute(object parameter)
        {
            bool connected;
            try
            {
                connected = TargetDatabase.Connect();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Copy Tables", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (connected)
            {
                foreach (var table in Tables.Where(t => t.IsSelected))
                {
                    Copy(table.Table, (SQLDatabase.JaldeDor)TargetDatabase.Database);
                }
            }
            base.ApplyExecute(parameter);
        }

        private static void Copy(DataTable table, SQLDatabase.JaldeDor target)
        {
            if (!target.TableExits(table.TableName))
            {
                target.ExecuteSQL(target.CreateTableScript(table, "ID"));
            }
            string sql = target.InsertSql(table, "ID");
            foreach (DataRow row in table.Rows)
            {
                target.ExecuteSQL(sql, row);
            }
        }

        public IList<TableEditorViewModel> Tables
        {
            get => GetValue<IList<TableEditorViewModel>>();
            set => SetValue(value);
        }

        public ObservableCollection<DatabaseItem> DatabaseList
        {
            get => GetValue<ObservableCollection<DatabaseItem>>();
            set => SetValue(value);
        }

        public DatabaseItem TargetDatabase
        {
            get => GetValue<DatabaseItem>();
            set => SetValue(value);
        }
    }
}
