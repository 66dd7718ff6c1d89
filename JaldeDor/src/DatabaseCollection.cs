/*
 * Keeps a static dictionary of DatabaseItem entries keyed by trimmed data source name, and fills
 * it from a DatabaseList held inside a default SQL Compact database that is opened during
 * construction. Initialise builds the collection, connects that default database and publishes the
 * result through Instance, and the other members assume this has already run. Each refresh clears
 * the dictionary and rebuilds it from storage with new DatabaseItem objects, so items read before
 * a refresh are not the ones held after it. ApplyChanges and Apply write changed entries back
 * through the same DatabaseList.
 */
using JaldeDor.LoginInfo;
using JaldeDor.SQLDatabase;
using NNViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace JaldeDor
{
    public class DatabaseCollection
    {
        /// <summary>
        /// Static, so HasChanged can read it without an instance. It is null until the first
        /// construction, and each construction replaces it with a new empty dictionary.
        /// </summary>
        static Dictionary<string, DatabaseItem> _databaseDic = null;
        string _password;

        private DatabaseCollection(string dataSource, string password)
        {
            _databaseDic = new Dictionary<string, DatabaseItem>();
            // A null or empty password falls back to a value built from the application name.
            _password = string.IsNullOrEmpty(password) ? DefaultPaths.ApplicationName + "786" : password;
            dataSource = string.IsNullOrEmpty(dataSource) ? DefaultPaths.LocationFor.DefaultDatabase : dataSource;

            // A failure to open the default database goes to the caller with its cause.
            ConnectToDefaultDatabase(dataSource, _password);

        }

        /// <summary>
        /// Instance is set only after the constructor returns, so if opening the default database
        /// throws, Instance keeps its earlier value.
        /// </summary>
        public static DatabaseCollection Initialise(string dataSource = null, string password = null)
        {
            DatabaseCollection collection = new DatabaseCollection(dataSource, password);
            Instance = collection;
            return collection;
        }

        public static DatabaseCollection Instance { get; private set; }

        public static bool HasChanged
        {
            get
            {
                if (_databaseDic is null) return false;
                return _databaseDic.Values.Any(x => x.HasChanged);
            }
        }

        /// <summary>
        /// Reloads every entry from storage before searching, so the result reflects the stored
        /// selection rather than unsaved edits. It returns the first selected item, or null when
        /// none is selected.
        /// </summary>
        public async Task<DatabaseItem> GetSelectedDatabaseItem()
        {
            await UpdateDatebaseList();
            return _databaseDic.Values.FirstOrDefault(x => x.IsSelected == true);
        }

        public async Task<DatabaseItem> ConnectToSelectedDatabaseItem()
        {
            var databaseItem = await GetSelectedDatabaseItem();
            if (databaseItem is null) return null;
            // Connects only when no database object is held yet. Database stays null if Connect
            // has no implementation for the item's type.
            if(databaseItem.Database is null){ databaseItem.Connect(); }
            return databaseItem;
        }

        /// <summary>
        /// Requires that some stored item is selected.
        /// </summary>
        public async Task<IJaldeDor> GetSelectedDatabase()
        {
            return (await ConnectToSelectedDatabaseItem()).Database;
        }

        public DatabaseItem this[string dataSource]
        {
            get
            {
                // Trims the key the same way Add does, so " Name " finds the entry stored as
                // "Name".
                if (_databaseDic.TryGetValue(dataSource.Trim(), out DatabaseItem dataLoginItem) == true)
                    return dataLoginItem;
                return null;
            }
        }

        public async Task<DatabaseItem> AddNew(string datasourceName)
        {
            // A new entry starts with type None, is unselected and has an empty path.
            Loginitem item = new Loginitem { DatabaseType = DatabaseTypeEnum.None, IsSelected = false, Location = "UnKnown", DataSource = CreateFilename(datasourceName), DataSourcePath = string.Empty, AppCode = DefaultPaths.AppCode };
            // Saves only when Add accepted the generated name. The lookup that follows returns the
            // dictionary's entry in either case.
            if (Add(item) == true) { await DatabaseList.SetItem(item); }
            return _databaseDic[item.DataSource.Trim()];
        }

        private string CreateFilename(string datasourceName)
        {
            int index = 0;
            while (index < 100)
            {
                // The counter starts at 1, so for "New Database" the candidates are "New
                // Database1", then "New Database2", and so on.
                string filename = string.Format("{0}{1}", datasourceName, ++index);
                // Contains is a substring test, so an existing key "New Database12" also blocks
                // the candidate "New Database1".
                if (_databaseDic.Keys.Any(x => x.Contains(filename)) == false)
                { return filename; }
            }
            // After 100 tries index is 100, so this returns the last candidate tried, for example
            // "New Database100", even though that name matched an existing key.
            return string.Format("{0}{1}", datasourceName, index);
        }

        /// <summary>
        /// Each saved item gets back the ID returned by storage.
        /// </summary>
        public async Task ApplyChanges()
        {
            // Apply awaits storage once for each changed item before moving on to the next.
            foreach (DatabaseItem databaseItem in _databaseDic.Values.Where(x => x.HasChanged == true))
            {
                int id = await Apply(databaseItem);
                databaseItem.ID = id;
            }
        }

        public async Task<int> Apply(DatabaseItem databaseItem)
        {
            // GetValue first copies the item's current fields into its LoginDetails, so the stored
            // row matches the edits and the item no longer reports HasChanged.
            return await DatabaseList.SetItem(databaseItem.GetValue());
        }

        private bool Add(Loginitem item)
        {
            string dataSource = item.DataSource.Trim();
            // A name already present after trimming is ignored and the first entry is kept. The
            // false result lets AddNew skip saving.
            if (_databaseDic.TryGetValue(dataSource, out DatabaseItem dataLoginItem) == true) { return false; }
            _databaseDic[dataSource] = new DatabaseItem(item);
            return true;
        }

        /// <summary>
        /// async void, so callers cannot await it. UpdateView receives the index unchanged after
        /// the reload finishes.
        /// </summary>
        public async void UpdateDatebaseList(Action<int> UpdateView, int index)
        {
            await UpdateDatebaseList();
            UpdateView?.Invoke(index);
        }

        public async void UpdateDatebaseList(Action<DatabaseItem> UpdateView, string filename)
        {
            await UpdateDatebaseList();
            // Matches the whole name. When nothing matches, UpdateView is still called with null.
            var item = DatabaseItems.FirstOrDefault(x => x.DataSource == filename);
            // UpdateView is skipped only when the collection is empty.
            if (DatabaseItems.Count() > 0) { UpdateView(item); }
        }

        public async Task UpdateDatebaseList()
        {
            // From this point until the load completes, the dictionary is empty and readers see no
            // entries.
            _databaseDic.Clear();
            IEnumerable<Loginitem> dataLogins = await DatabaseList.GetItems();
            foreach (Loginitem item in dataLogins)
            {
                Add(item);
            }
        }

        private void ConnectToDefaultDatabase(string dataSource, string password)
        {
            // DataSource is the file name without its extension, and the full path goes into
            // DataSourcePath. Because that path is not empty, DatabaseItem's rule for SQL Compact
            // entries without a path does not apply.
            Loginitem defaultItem = new Loginitem { DatabaseType = DatabaseTypeEnum.SQLCompact, DataSource = Path.GetFileNameWithoutExtension(dataSource), DataSourcePath = dataSource, UserName = "Local", Password = password, AppCode = DefaultPaths.AppCode, AppKey = string.Empty };
            DefaultDatabaseItem = new DatabaseItem(defaultItem);
            DefaultDatabaseItem.Connect();
            // The list of stored connections lives in the default database, so DatabaseList exists
            // only after this connection succeeds.
            DatabaseList = new DatabaseList(DefaultDatabaseItem.Database);
        }

        public DatabaseList DatabaseList { get; private set; }

        public DatabaseItem DefaultDatabaseItem { get; private set; }

        public IEnumerable<string> DatabaseNames
        {
            // Live views of the dictionary, so a later refresh changes what they enumerate.
            get { return _databaseDic.Keys; }
        }

        public IEnumerable<DatabaseItem> DatabaseItems
        {
            get { return _databaseDic.Values; }
        }

    }
}
