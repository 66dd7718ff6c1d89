using System;
using JaldeDor;
using JaldeDor.LoginInfo;
using MySql.Data.MySqlClient;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The MariaDB that .ci/run starts, reached as the program reaches a server: a MySQL login
    /// entry connected through DatabaseItem. WORKSHOP_MARIADB holds its connection string.
    /// </summary>
    public static class MariaDb
    {
        public static DatabaseItem Connect()
        {
            var connectionString = Environment.GetEnvironmentVariable("WORKSHOP_MARIADB");
            Skip.If(string.IsNullOrEmpty(connectionString), "WORKSHOP_MARIADB names no MariaDB server");
            var builder = new MySqlConnectionStringBuilder(connectionString);
            var item = new DatabaseItem(new Loginitem
            {
                DatabaseType = DatabaseTypeEnum.MySQL,
                IP = builder.Server,
                Port = builder.Port.ToString(),
                DataSource = builder.Database,
                UserName = builder.UserID,
                Password = builder.Password
            });
            Assert.True(item.Connect());
            return item;
        }

        /// <summary>
        /// Drops the tables a test makes, so each test starts without them.
        /// </summary>
        public static void Drop(DatabaseItem item, params string[] tables)
        {
            foreach (var table in tables)
            {
                if (item.Database.TableExits(table)) item.Database.DeleteTable(table).Wait();
            }
        }
    }
}
