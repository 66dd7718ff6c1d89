using JaldeDor.SQLDatabase;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace JaldeDor.LoginInfo
{
    public class Loginitem : ILoginDetail, IDataRow
    {
        [System.ComponentModel.DisplayName("ID")]
        [System.ComponentModel.Description("PRIMARY KEY")]
        public int ID { get; set; } = -1;

        [System.ComponentModel.DisplayName("DatabaseType")]
        public DatabaseTypeEnum DatabaseType { get; set; }

        [System.ComponentModel.DisplayName("Location")]
        public string Location { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the ip.
        /// </summary>
        /// <value>
        /// The ip.
        /// </value>
        [System.ComponentModel.DisplayName("IP")]
        public string IP { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        [System.ComponentModel.DisplayName("Port")]
        public string Port { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>
        /// The data source.
        /// </value>
        [System.ComponentModel.DisplayName("Data Source")]
        public string DataSource { get; set; } = string.Empty;

        [System.ComponentModel.DisplayName("Data Source")]
        public string DataSourcePath { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        /// <value>
        /// The user name.
        /// </value>
        [System.ComponentModel.DisplayName("Username")]
        public string UserName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        [System.ComponentModel.DisplayName("{Password")]
        public string Password { get; set; } = string.Empty;


        [System.ComponentModel.DisplayName("App Code")]
        public string AppCode { get; set; } = string.Empty;

        [System.ComponentModel.DisplayName("App Key")]
        public string AppKey { get; set; } = string.Empty;

        [System.ComponentModel.DisplayName("Selected")]
        public bool IsSelected { get; set; }
    }

    public sealed class DatabaseList : DatabaseModel<Loginitem>
    {
        public DatabaseList(IJaldeDor database) : base("DatabaseList", database)
        {
        }

        public override async Task<bool> AddNew(Loginitem item)=> throw new NotSupportedException();

        public async Task<Loginitem> GetSelectedItem()
        {
            var items = await this.GetItems();

            return items.FirstOrDefault(x => x.IsSelected);
        }
    }

}
