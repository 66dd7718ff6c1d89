using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using JaldeDor.LoginInfo;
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
            Assert.True(item.Database.TableExits("UserLoginTable"));
            await table.GetItems();

            var user = new UserLoginModel { Username = "mike", Password = "secret", AccessLevel = AccesLevelEnum.Shop };
            Assert.True(await table.AddNew(user));
            Assert.True(user.ID > 0);

            user.Password = "changed";
            Assert.Equal(user.ID, await table.SetItem(user));

            var stored = (await new UserLoginTable(item.Database).GetItems()).Single();
            Assert.Equal(("mike", true, AccesLevelEnum.Shop), (stored.Username, UserLoginTable.IsPassword(stored.Password, "changed"), stored.AccessLevel));

            table.DeleteItem(stored);
            Assert.Empty(await table.GetItems());
        }

        [SkippableFact]
        public async Task MissingColumnsAreAddedToAnExistingTable()
        {
            var item = MariaDb.Connect();
            MariaDb.Drop(item, "AppKeys");
            item.Database.ExecuteSQL("CREATE TABLE AppKeys (ID int NOT NULL AUTO_INCREMENT PRIMARY KEY, DataSource nvarchar(255) NOT NULL)");

            var keys = new AppKeys(item.Database);
            var columns = item.Database.ExecuteSQL("SELECT * FROM AppKeys WHERE ID = 0").Columns;
            Assert.True(columns.Contains("AppName") && columns.Contains("AppCode") && columns.Contains("AppKey"));

            await keys.GetItems();
            await keys.SetItem(new AppKeyItem { DataSource = "Garage", AppName = "App", AppCode = "CODE", AppKey = "KEY" });
            Assert.Equal("KEY", (await keys.GetItem("Garage", "CODE", "App")).AppKey);
        }

        /// <summary>
        /// The tables window (DatabaseCtrlModel, which needs WPF) leaves out a listed table whose
        /// rows fail to read with a DbException: MariaDB lists performance_schema's tables to every user.
        /// </summary>
        [SkippableFact]
        public void ListedTableOfAnotherDatabaseFailsToReadAsADbException()
        {
            var item = MariaDb.Connect();
            Assert.Contains("global_status", item.Database.TableNames);
            Assert.ThrowsAny<DbException>(() => item.Database.ExecuteSQL("SELECT * FROM global_status"));
        }

        [SkippableFact]
        public async Task NewReferenceFollowsTheHighestIdAndSkipsOnesInUse()
        {
            var item = MariaDb.Connect();
            MariaDb.Drop(item, "UserLoginTable");
            var table = new UserLoginTable(item.Database);
            await table.GetItems();

            Assert.Equal("P000001", table.CreateNewRef("P", "ProfileRef"));

            await table.AddNew(new UserLoginModel { Username = "a", ProfileRef = "P000002" });
            // MAX(ID) + 1 is 2, which is taken, so the next free number is used.
            Assert.Equal("P000003", table.CreateNewRef("P", "ProfileRef"));
        }
    }
}
