/*
 * Runs the table models against the MariaDB server from MariaDb.Connect and is skipped when no
 * server is configured. Each test drops its tables first, so the model's constructor or first read
 * creates them anew. The tests cover creating a table from a model's properties, adding columns a
 * table lacks, listing only the database's own tables, and storing rows whose key comes last. They
 * also cover copying rows through InsertSql, recovery after a failed query, concurrent inserts and
 * CreateNewRef numbering. KeyLastRow, TokenRow and RowTable are the small models and table type
 * that the tests store.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using JaldeDor;
using JaldeDor.LoginInfo;
using JaldeDor.SQLDatabase;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Table models on MariaDB through MySqlDB, as the program uses them.
    /// </summary>
    [Collection("MariaDB")]
    public class MySqlTableTests
    {
        [SkippableFact]
        public async Task TableIsCreatedFromItsModelAndKeepsRows()
        {
            var item = MariaDb.Connect();
            MariaDb.Drop(item, "UserLoginTable");

            var table = new UserLoginTable(item.Database);
            // The UserLoginTable constructor creates the table before any read.
            Assert.True(item.Database.TableExits("UserLoginTable"));
            await table.GetItems();

            var user = new UserLoginModel { Username = "mike", Password = "secret", AccessLevel = AccesLevelEnum.Shop };
            Assert.True(await table.AddNew(user));
            // The insert writes the new key back into the model.
            Assert.True(user.ID > 0);

            user.Password = "changed";
            // SetItem on a stored row updates it and returns that row's ID.
            Assert.Equal(user.ID, await table.SetItem(user));

            var stored = (await new UserLoginTable(item.Database).GetItems()).Single();
            // The stored password only matches "changed" through IsPassword, not as plain text.
            Assert.Equal(("mike", true, AccesLevelEnum.Shop), (stored.Username, UserLoginTable.IsPassword(stored.Password, "changed"), stored.AccessLevel));

            table.DeleteItem(stored);
            // After DeleteItem the table reads back empty.
            Assert.Empty(await table.GetItems());
        }

        [SkippableFact]
        public async Task MissingColumnsAreAddedToAnExistingTable()
        {
            var item = MariaDb.Connect();
            MariaDb.Drop(item, "AppKeys");
            // The table is created with only two of its columns, so AppKeys must add the others.
            item.Database.ExecuteSQL("CREATE TABLE AppKeys (ID int NOT NULL AUTO_INCREMENT PRIMARY KEY, DataSource nvarchar(255) NOT NULL)");

            var keys = new AppKeys(item.Database);
            // ID = 0 matches no row but still returns the columns, showing that the AppKeys
            // constructor added AppName, AppCode and AppKey.
            var columns = item.Database.ExecuteSQL("SELECT * FROM AppKeys WHERE ID = 0").Columns;
            Assert.True(columns.Contains("AppName") && columns.Contains("AppCode") && columns.Contains("AppKey"));

            await keys.GetItems();
            await keys.SetItem(new AppKeyItem { DataSource = "Garage", AppName = "App", AppCode = "CODE", AppKey = "KEY" });
            // GetItem takes the data source, the code and the name, in that order.
            Assert.Equal("KEY", (await keys.GetItem("Garage", "CODE", "App")).AppKey);
        }

        /// <summary>
        /// MariaDB shows performance_schema's tables to every user; the tables window lists the entry's own.
        /// </summary>
        [SkippableFact]
        public void TablesOfOtherDatabasesAreNotListed()
        {
            var item = MariaDb.Connect();
            MariaDb.Drop(item, "UserLoginTable");
            new UserLoginTable(item.Database);
            Assert.Contains("UserLoginTable", item.Database.TableNames);
            // global_status is one of performance_schema's tables.
            Assert.DoesNotContain("global_status", item.Database.TableNames);
        }

        [SkippableFact]
        public async Task RowsWhoseKeyIsTheLastColumnAreStoredUpdatedAndCopied()
        {
            var item = MariaDb.Connect();
            MariaDb.Drop(item, "TokenRows");
            var table = new RowTable<TokenRow>("TokenRows", item.Database);
            await table.GetItems();

            var row = new TokenRow { Token = Guid.NewGuid(), Name = "first" };
            await table.SetItem(row);
            row.Name = "second";
            // Saving again updates the row in place and keeps the ID from the first save.
            Assert.Equal(row.ID, await table.SetItem(row));
            var stored = (await new RowTable<TokenRow>("TokenRows", item.Database).GetItems()).Single();
            Assert.Equal((row.Token, "second"), (stored.Token, stored.Name));
            // The overload taking an ID returns null for an ID with no row.
            Assert.Null(table.GetItems(row.ID + 1));

            // As Copy tables does: the rows of a read table go in through InsertSql.
            var copy = item.Database.ExecuteSQL("SELECT * FROM TokenRows");
            // The DataTable handed to InsertSql is given the name of the table to insert into.
            copy.TableName = "TokenRows";
            item.Database.ExecuteSQL(((JaldeDor.SQLDatabase.JaldeDor)item.Database).InsertSql(copy, "ID"), copy.Rows[0]);
            // The copied row goes in as a new row with the same Token, instead of failing on ID,
            // so there are two.
            Assert.Equal(2, (await table.GetItems()).Count(r => r.Token == row.Token));
        }

        [SkippableFact]
        public async Task AFailedQueryLeavesTheTableFreeAndRowsAddedTogetherKeepTheirOwnIds()
        {
            var item = MariaDb.Connect();
            MariaDb.Drop(item, "TokenRows");
            var table = new RowTable<TokenRow>("TokenRows", item.Database);
            await table.GetItems();

            // The unknown column makes the query throw a DbException.
            await Assert.ThrowsAnyAsync<DbException>(() => table.GetItems("NoSuchColumn", 1));
            // WaitAsync fails after ten seconds, so this read must not be held up by the failed
            // query.
            Assert.Empty(await table.GetItems().WaitAsync(TimeSpan.FromSeconds(10)));

            // As many threads as rows, so that the rows are stored at the same time.
            System.Threading.ThreadPool.SetMinThreads(16, 16);
            var rows = Enumerable.Range(0, 12).Select(i => new TokenRow { Name = "row" + i }).ToList();
            await Task.WhenAll(rows.Select(r => table.SetItem(r)));
            // Each of the twelve rows must end with an ID of its own.
            Assert.Equal(12, rows.Select(r => r.ID).Distinct().Count());
        }

        [SkippableFact]
        public async Task NewReferenceFollowsTheHighestIdAndSkipsOnesInUse()
        {
            var item = MariaDb.Connect();
            MariaDb.Drop(item, "UserLoginTable");
            var table = new UserLoginTable(item.Database);
            await table.GetItems();

            // On an empty table the result is the prefix plus the number 1, padded to six digits.
            Assert.Equal("P000001", table.CreateNewRef("P", "ProfileRef"));

            await table.AddNew(new UserLoginModel { Username = "a", ProfileRef = "P000002" });
            // MAX(ID) + 1 is 2, which is taken, so the next free number is used.
            Assert.Equal("P000003", table.CreateNewRef("P", "ProfileRef"));
        }
    }

    /// <summary>
    /// A model whose key is its last column.
    /// </summary>
    public class KeyLastRow : IDataRow
    {
        /// <summary>
        /// DisplayName gives the column name, and the PRIMARY KEY description marks ID as the key
        /// even though it comes last.
        /// </summary>
        [DisplayName("Name")]
        public string Name { get; set; } = string.Empty;

        [DisplayName("ID")]
        [Description("PRIMARY KEY")]
        public int ID { get; set; } = -1;
    }

    /// <summary>
    /// Adds a Guid column to the key-last model.
    /// </summary>
    public class TokenRow : KeyLastRow
    {
        [DisplayName("Token")]
        public Guid Token { get; set; }
    }

    /// <summary>
    /// A table of any row type under a given name, through which these tests store rows.
    /// </summary>
    public class RowTable<T> : DatabaseModel<T> where T : class, IDataRow
    {
        public RowTable(string tableName, IJaldeDor database) : base(tableName, database) { }

        /// <summary>
        /// Adding is refused, so every row stored through this table goes in through SetItem.
        /// </summary>
        public override Task<bool> AddNew(T item) => throw new NotSupportedException();
    }
}
