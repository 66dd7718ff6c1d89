/*
 * Reads rows of the "AppKeys" table through the DatabaseModel base and looks up one app key by
 * data source, app code and app name. Adding rows through AddNew is refused with
 * NotSupportedException.
 */
using JaldeDor.SQLDatabase;
using System;
using System.Linq;
using System.Threading.Tasks;
using JaldeDor.LoginInfo;


namespace JaldeDor.LoginInfo
{
    public class AppKeys : DatabaseModel<AppKeyItem>
    {
        public AppKeys(IJaldeDor database) : base("AppKeys", database)
        {
        }

        public override async Task<bool> AddNew(AppKeyItem item)=> throw new NotSupportedException();

        public async Task<AppKeyItem> GetItem(string datasource, string appCode, string appName)
        {
            // This item is returned when no row matches, so callers get an item in every case; it
            // carries ID -1 and an empty AppKey.
            AppKeyItem defaultIten = new AppKeyItem()
            {
                DataSource = datasource,
                AppCode = appCode,
                AppName = appName
            };

            // Every row is loaded and then filtered in memory; all three fields must match with
            // ordinal, case-sensitive string equality.
            var items = await GetItems();

            return items.FirstOrDefault(x => x.DataSource == datasource && x.AppCode == appCode && x.AppName == appName) ?? defaultIten;
        }
    }

    public class AppKeyItem : IDataRow
    {
        [System.ComponentModel.DisplayName("ID")]
        [System.ComponentModel.Description("PRIMARY KEY")]
        public int ID { get; set; } = -1; 
        [System.ComponentModel.DisplayName("Data Source")]
        public string DataSource { get; set; } = string.Empty;
        [System.ComponentModel.DisplayName("Application Name")]
        public string AppName { get; set; } = string.Empty;
        [System.ComponentModel.DisplayName("App Code")]
        public string AppCode { get; set; } = string.Empty;
        [System.ComponentModel.DisplayName("App Key")]
        public string AppKey { get; set; } = string.Empty;
    }

}
