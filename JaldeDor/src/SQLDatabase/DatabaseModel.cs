/*
 * Maps one table to a cached list of TType objects. The constructor creates the table from TType's
 * attributed properties or adds missing columns, GetItems loads every row into Items, and SetItem
 * inserts or updates one object and patches Items to match. IsBusy is set while a load or WHERE
 * query runs, and other callers poll it before reading Items. Rows become objects through
 * ConvertToDataType, which matches public properties to column names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace JaldeDor.SQLDatabase
{
    /// <summary>
    /// TType needs a public parameterless constructor, since ConvertToDataType creates instances
    /// with Activator.CreateInstance, and its ID serves as the table key.
    /// </summary>
    public abstract class DatabaseModel<TType> : IDatabaseModel<TType>, IRefreshDatabase where TType : class, IDataRow
    {
        private IJaldeDor _database;
        /// <summary>
        /// One SetItem at a time for a model type, so a new row's MAX(ID) is its own.
        /// </summary>
        private static readonly object _setItemLock = new object();


        public abstract Task<bool> AddNew(TType item);
        /// <summary>
        /// Runs CreateTable at once, so the table exists or is extended before any query; Items
        /// stays null until something loads it.
        /// </summary>
        public DatabaseModel(string tableName, IJaldeDor database)
        {
            _database = database;
            TableName = tableName;

            CreateTable();
        }


        /// <summary>
        /// Starts from MaxID, so with MAX(ID) 41 and prefix "R" the first candidate is R000042.
        /// </summary>
        public string CreateNewRef(string prefix, string columnName)
        {
            return CreateRef(prefix, columnName, MaxID());
        }
        /// <summary>
        /// Numbers are padded to six digits, and the loop keeps raising id until GetRow finds no
        /// row holding the candidate in columnName.
        /// </summary>
        public string CreateRef(string prefix, string columnName,int id)
        {
            string res = $"{prefix}{id:000000}";
            while (GetRow(columnName, res) != null)
            {
                res = $"{prefix}{id++:000000}";
            }
            return res;
        }
        /// <summary>
        /// Returns MAX(ID) + 1, or 1 for an empty table: MAX gives NULL there, its text is empty,
        /// TryParse fails and leaves 0, and the final check lifts that to 1.
        /// </summary>
        private int MaxID()
        {
            int result = 1;

            using (var data = _database.ExecuteSQL($"SELECT MAX(ID) as ID FROM {TableName}"))
            {
                if (int.TryParse(data.Rows[0]["ID"].ToString(), out result))
                { result++; }
            }
            return (result >= 1) ? result : 1;
        }

        public async Task DeleteTable()
        {
            await _database.DeleteTable(TableName);
        }
        /// <summary>
        /// Deletes in the database first, then drops the cached object found by ID rather than by
        /// reference; with Items null only the row goes.
        /// </summary>
        public void DeleteItem(TType value)
        {
            _database.DeleteRow(TableName, value.ID);
            var i = Items?.FirstOrDefault(x => x.ID == value.ID);
            if (i != null)
            {
                Items.Remove(i);
            }
        }

        public DataTable GetTable()
        {
           return _database.ExecuteSQL($"SELECT * FROM {TableName}");
        }

        public async Task<IEnumerable<DataRow>> GetRows()
        {
            return await Task.Run(() => { return GetTable().Rows.Cast<DataRow>(); });
            
        }
        /// <summary>
        /// Reads the database directly, ignoring Items; null when no row has that ID.
        /// </summary>
        public DataRow GetRow(int ID)
        {
            return _database.ExecuteSQL($"SELECT * FROM {TableName}" +
                          $"         WHERE ID = {ID}")
                .Rows.Cast<DataRow>().FirstOrDefault();
        }
        public DataRow GetRow<T>(string columnName, T value )
        {
            // Both parts are escaped: a name such as a]b becomes [a]]b], and text such as it's
            // becomes 'it''s'.
            string con = $"{QuoteColumnName(columnName)} = {ToSqlLiteral(value)}";
            return _database.ExecuteSQL($"SELECT * FROM {TableName}" +
                                    $"         WHERE {con}").Rows.Cast<DataRow>().FirstOrDefault();
        }
        /// <summary>
        /// Waits for a running load, then filters in the database; the result is a new list and
        /// Items is left unchanged.
        /// </summary>
        public async Task<IEnumerable<TType>> GetItems<T>(string columnName, T value)
        {
            if (IsBusy)
            {
                await Task.Run(WaitWhileBusy);
            }
           
            string con = $"{QuoteColumnName(columnName)} = {ToSqlLiteral(value)}";
            return await WHERE(con);
        }
        private static string QuoteColumnName(string columnName)
        {
            return "[" + (columnName ?? string.Empty).Replace("]", "]]") + "]";
        }
        /// <summary>
        /// Numbers go in unquoted with the invariant culture, so 1.5 stays 1.5 in any locale; every
        /// other value, bool and DateTime included, is its ToString() text in single quotes with
        /// inner quotes doubled.
        /// </summary>
        private static string ToSqlLiteral<T>(T value)
        {
            object v = value;
            if (v == null)
            {
                return "NULL";
            }
            if (v is sbyte || v is byte || v is short || v is ushort || v is int || v is uint
                || v is long || v is ulong || v is float || v is double || v is decimal)
            {
                return ((IFormattable)v).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
            }
            return "'" + v.ToString().Replace("'", "''") + "'";
        }
        /// <summary>
        /// The condition is inserted as given, with no escaping; IsBusy is held only while the
        /// query runs.
        /// </summary>
        protected async Task<IEnumerable<TType>> WHERE(string condition)
        {
            return await Task.Factory.StartNew(() =>
            {
                IsBusy = true;
                try
                {
                    return ConvertToType(_database.ExecuteSQL($"SELECT * FROM {TableName}" +
                                                        $"         WHERE {condition}").Rows.Cast<DataRow>());
                }
                finally { IsBusy = false; }
            });
        }
        /// <summary>
        /// Reloads Items afterwards so the cache matches the table again.
        /// </summary>
        protected async Task DELETE(string condition)
        {
            await Task.Factory.StartNew(() =>
            {
                _database.ExecuteSQL($"DELETE FROM {TableName}" +
                                           $"       WHERE {condition}");
            });
            await GetItems();
        }
        public async Task Refresh()
        {
            await GetItems();
        }
        /// <summary>
        /// If a load is running, waits for it and returns the Items it produced instead of starting
        /// another. Otherwise Items is null during the load, the table is created again if it has
        /// gone, and all rows are read.
        /// </summary>
        public async Task<IEnumerable<TType>> GetItems()
        {
            if (IsBusy)
            {
                return await Task.Run(() =>
                {
                    while (IsBusy)
                    {                     
                        Task.Delay(100).Wait();
                    }
                    return Items;
                });
            }

            return await Task.Run<IEnumerable<TType>>(async () =>
            {

                IsBusy = true;
                try
                {
                    Items = null;
                    if(!_database.TableExits(TableName))
                    {
                        CreateTable();
                    }
                    Items = ConvertToType(await GetRows());
                }
                finally { IsBusy = false; }
                return Items;

            });
        }
        protected static IList<TType> ConvertToType(IEnumerable<DataRow> rows)
        {
            List<TType> newList = new List<TType>();
            foreach (DataRow row in rows)
            {
                 newList.Add(ConvertToDataType(row));
            }

            return newList;
        }

        public TType GetItems(int ID)
        {
            DataRow row = GetRow(ID);
            return row == null ? null : ConvertToDataType(row);
        }
        public virtual async Task<TType> GetItem(TType value)
        {
            return await GetItem(value.ID);
        }
        public virtual async Task<TType> GetItem(int id)
        {
            // Polls until loading ends. If Items has never been loaded, it is loaded first.
            while (IsBusy)
            {
                await Task.Delay(50);
            }
            return (Items ?? await GetItems()).FirstOrDefault(i => i.ID.Equals(id));
        }
        /// <summary>
        /// Inserts when no row has value.ID, as for a new object with ID 0, and otherwise updates
        /// every attributed non-key property. After an insert the object receives its new ID. The
        /// cached list then swaps in the object for the one with the same ID or appends it; with
        /// Items null nothing changes. Returns the ID.
        /// </summary>
        public virtual async Task<int> SetItem(TType value)
        {
            return await Task.Run<int>(() => 
            {
                lock (_setItemLock)
                {
                    string SQL = "";
                    DataTable dataTable = _database.ExecuteSQL($"SELECT * FROM {TableName}" +
                                           $"\r\n WHERE ID = {value.ID}");
                    if (dataTable.Rows.Count == 0)
                    {
                        SQL = _database.InsertSql<TType>(TableName, "ID");
                        _database.ExecuteSQL(SQL, value);
                        // The new ID is read back as MAX(ID): no other insert of this program runs
                        // in between.
                        dataTable = _database.ExecuteSQL($"SELECT MAX(ID) as ID FROM {TableName}");
                        value.ID = Convert.ToInt32(dataTable.Rows[0]["ID"],System.Globalization.CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        SQL = _database.UPDATESql<TType>(TableName, new string[] { "ID" });
                        _database.ExecuteSQL(SQL, value);
                    }

                    Task.Delay(10).Wait();

                    var i = Items?.FirstOrDefault(x => x.ID == value.ID);
                    if (i != null)
                    {
                        var p = Items.IndexOf(i);
                        Items[p] = value;
                    }
                    else
                    {
                        Items?.Add(value);
                    }

                    return value.ID;
                }
            });

           
        }

        public bool IsBusy { get; private set; }
        public IList<TType> Items { get; private set; }
        public string TableName { get; }

        /// <summary>
        /// Returns whether the table exists after the work, as read back from the table list.
        /// </summary>
        private bool CreateTable()
        {
            if (_database.TableExits(TableName))
            {
                _database.CheckIfColumnExits<TType>(TableName);
            }
            else
            {
                var dt = _database.CreateTableScript<TType>(TableName, "ID");
                _database.ExecuteSQL(dt).Dispose();

            }

            return _database.TableExits(TableName);

        }
        /// <summary>
        /// Copies each writable property whose name equals a column name exactly. DBNull becomes 0,
        /// 0.0, false or an empty array for int, double, bool and byte[]. A List property is filled
        /// from text split on '|', so "a| b||c" gives a, b and c. Enums are parsed from text
        /// without case, which also accepts a stored number such as "2". A FormatException leaves
        /// that property at its default; other exceptions propagate.
        /// </summary>
        private static TType ConvertToDataType(DataRow row)
        {
            Type type = typeof(TType);
            PropertyInfo[] props = type.GetProperties();
            var cols = row.Table.Columns.Cast<DataColumn>().ToList();
            var p = (TType)Activator.CreateInstance(type);

            foreach (PropertyInfo prop in props)
            {
                try
                {
                    if (cols.Find((DataColumn c) => c.ColumnName == prop.Name) != null && prop.CanWrite)
                    {

                        switch (prop.PropertyType.Name.Trim())
                        {
                            case "Int32":
                                if (row[prop.Name].GetType().Name == "DBNull") { prop.SetValue(p, 0); }
                                else
                                    prop.SetValue(p, Convert.ToInt32(row[prop.Name], System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                                break;
                            case "Double":
                                if (row[prop.Name].GetType().Name == "DBNull") { prop.SetValue(p, 0.0); }
                                else

                                    prop.SetValue(p, Convert.ToDouble(row[prop.Name], System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                                break;

                            case "Boolean":
                                if (row[prop.Name].GetType().Name == "DBNull") { prop.SetValue(p, false); }
                                else
                                    prop.SetValue(p, Convert.ToBoolean(row[prop.Name], System.Globalization.CultureInfo.InvariantCulture.NumberFormat));
                                break;

                            // DBNull's text is empty, so a NULL column becomes an empty string.
                            case "String":
                                prop.SetValue(p, row[prop.Name].ToString());
                                break;

                            case "List`1":
                                var list = new List<string>();
                                foreach (var item in row[prop.Name].ToString().Split('|').Where(x => !string.IsNullOrEmpty(x)))
                                {
                                    list.Add(item.Trim());
                                }
                                prop.SetValue(p, list);
                                break;

                            case "Byte[]":
                                if (row[prop.Name].GetType().Name == "DBNull") { prop.SetValue(p, new byte[0]); }

                                else
                                    prop.SetValue(p, row[prop.Name]);
                                break;

                            default:
                                if (prop.PropertyType.IsEnum)
                                {
                                    if (row[prop.Name] is DBNull)
                                    {
                                        // A NULL enum column keeps the value the constructor set.
                                        prop.SetValue(p, prop.GetValue(p));
                                    }
                                    else
                                        prop.SetValue(p, Enum.Parse(prop.PropertyType, row[prop.Name].ToString(), true));
                                }
                                else
                                    prop.SetValue(p, row[prop.Name]);

                                break;
                        }
                    }
                }
                catch (FormatException)
                {

                }
            }

            return p;
        }
        /// <summary>
        /// Blocks its thread in 100 ms steps until IsBusy clears; GetItems(column, value) runs it
        /// on the thread pool.
        /// </summary>
        private void WaitWhileBusy()
        {
            while (IsBusy)
            {
                
                    Task.Delay(100).Wait();
            }
        }
    }

}
