using System;
using System.IO;
using JaldeDor;
using JaldeDor.LoginInfo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A SQL Compact login entry on a new file, connected as the program connects one.
    /// </summary>
    public sealed class LocalDatabase : IDisposable
    {
        readonly string _folder = Directory.CreateTempSubdirectory("workshop").FullName;

        public LocalDatabase()
        {
            Item = new DatabaseItem(new Loginitem { DatabaseType = DatabaseTypeEnum.SQLCompact, DataSource = "test", DataSourcePath = Path.Combine(_folder, "test.sdf") });
            Assert.True(Item.Connect());
        }

        public DatabaseItem Item { get; }

        public void Dispose() => Directory.Delete(_folder, true);
    }
}
