/*
 * Drives the local login-entry store end to end on SQL Compact files in a temporary folder.
 * DatabaseCollection.Initialise opens or creates the local file, AddNew and Apply write entries,
 * and a second Initialise on the same path must read them back and connect the selected one. It
 * also covers the login panel's create command against a server that does not answer, user logins
 * with hashed passwords, key-last row models and application keys. Each test starts from an empty
 * folder because xUnit builds a new class instance for every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using JaldeDor;
using JaldeDor.LoginInfo;
using JaldeDor.Views.Controls;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The local database of login entries, through DatabaseCollection and CompactDB on the SQL
    /// Compact stand-in. DatabaseCollection is one shared instance, so these tests run in turn.
    /// </summary>
    [Collection("Local database")]
    public class CompactTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, and Dispose removes it with everything the test
        /// wrote there.
        /// </summary>
        readonly string _folder = Directory.CreateTempSubdirectory("workshop").FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        string PathOf(string name) => Path.Combine(_folder, name);

        [Fact]
        public async Task LoginEntryIsStoredAndFoundAsTheSelectedOne()
        {
            var collection = DatabaseCollection.Initialise(PathOf("local.sdf"));
            Assert.True(File.Exists(PathOf("local.sdf")));

            // As the database list does, the entries are read again after one is added.
            await collection.AddNew("Garage");
            await collection.UpdateDatebaseList();
            var entry = collection["Garage1"];
            entry.DatabaseType = DatabaseTypeEnum.SQLCompact;
            entry.DataSourcePath = PathOf("garage.sdf");
            entry.IsSelected = true;
            // Setting the type, path and selection marks the entry changed, and Apply then writes
            // it to local.sdf.
            Assert.True(entry.HasChanged);
            await collection.Apply(entry);

            // A second start reads the entry back from the file.
            var selected = await DatabaseCollection.Initialise(PathOf("local.sdf")).ConnectToSelectedDatabaseItem();
            Assert.Equal(("Garage1", DatabaseTypeEnum.SQLCompact, true), (selected.DataSource, selected.DatabaseType, selected.IsSelected));
            Assert.True(File.Exists(PathOf("garage.sdf")));
            Assert.True(selected.Database.ValidateDatabase());
            // Numbering continues from the stored entries, so the next "Garage" becomes Garage2
            // rather than Garage1 again.
            Assert.Equal("Garage2", (await DatabaseCollection.Instance.AddNew("Garage")).DataSource);
        }

        [Fact]
        public async Task CreateOnAServerThatDoesNotAnswerSaysSoInTheLoginPanel()
        {
            var collection = DatabaseCollection.Initialise(PathOf("local.sdf"));
            await collection.AddNew("Server");
            await collection.UpdateDatebaseList();
            var server = collection["Server1"];
            (server.DatabaseType, server.IP, server.Port, server.UserName) = (DatabaseTypeEnum.MySQL, "127.0.0.1", "1", "nobody");
            var panel = new LoginDetailCtrlModel();
            // UpdateView loads the entry into the panel, and CreateCommand works on that entry.
            panel.UpdateView(server);

            // The command runs on after Execute returns; its result is the Status it sets.
            panel.CreateCommand.Execute(null);
            // Polls every 20 ms up to 500 times, about ten seconds, until the refused connection
            // to port 1 on localhost sets a Status.
            for (int i = 0; i < 500 && string.IsNullOrEmpty(panel.Status); i++) await Task.Delay(20);
            Assert.Contains("Unable to connect", panel.Status);
        }

        [Fact]
        public async Task NoEntryIsSelectedUntilOneIsMarked()
        {
            var collection = DatabaseCollection.Initialise(PathOf("local.sdf"));
            await collection.AddNew("Garage");
            // Adding an entry does not select it, so nothing is connected and the result is null.
            Assert.Null(await collection.ConnectToSelectedDatabaseItem());
        }

        [Fact]
        public async Task UserLoginsAreKeptInTheEntrysDatabase()
        {
            var collection = DatabaseCollection.Initialise(PathOf("local.sdf"));
            var table = new UserLoginTable(collection.DefaultDatabaseItem.Database);
            // The rows are loaded before AddNew, as in the other table tests here.
            await table.GetItems();
            Assert.True(await table.AddNew(new UserLoginModel { Username = "anna", Password = "pw", AccessLevel = AccesLevelEnum.Work }));

            // A fresh table on the same database reads back exactly one row, so the insert was
            // stored.
            var user = (await new UserLoginTable(collection.DefaultDatabaseItem.Database).GetItems()).Single();
            Assert.Equal(("anna", AccesLevelEnum.Work), (user.Username, user.AccessLevel));
            // The password is kept as a hash that the login checks against.
            Assert.NotEqual("pw", user.Password);
            Assert.True(UserLoginTable.IsPassword(user.Password, "pw"));
            Assert.False(UserLoginTable.IsPassword(user.Password, "pw2"));
        }

        [Fact]
        public void ALocalDatabaseThatCanNotBeReadSaysWhy()
        {
            File.WriteAllText(PathOf("local.sdf"), "not a database");
            // A file that is not a SQL Compact database makes Initialise throw rather than start
            // with an empty list.
            Assert.ThrowsAny<Exception>(() => DatabaseCollection.Initialise(PathOf("local.sdf")));
        }

        [Fact]
        public async Task RowsWhoseKeyIsTheLastColumnAreStoredAndUpdated()
        {
            var database = DatabaseCollection.Initialise(PathOf("local.sdf")).DefaultDatabaseItem.Database;
            var table = new RowTable<KeyLastRow>("KeyLastRows", database);
            await table.GetItems();
            var row = new KeyLastRow { Name = "first" };
            // RowTable refuses AddNew, so SetItem inserts the new row; the second SetItem must
            // update that row, as Single then shows.
            await table.SetItem(row);
            row.Name = "second";
            await table.SetItem(row);
            Assert.Equal("second", (await new RowTable<KeyLastRow>("KeyLastRows", database).GetItems()).Single().Name);
        }

        [Fact]
        public async Task ApplicationKeyRowIsStoredPerEntryAndCode()
        {
            var collection = DatabaseCollection.Initialise(PathOf("local.sdf"));
            var entry = collection.DefaultDatabaseItem;
            await entry.ApplyKey("KEY-1");

            // The key row is looked up by the entry's data source, its app code and the
            // application name.
            var row = await new AppKeys(entry.Database).GetItem(entry.DataSource, entry.AppCode, NNViewModel.DefaultPaths.ApplicationName);
            Assert.Equal("KEY-1", row.AppKey);
            // The database gives the ID, so a positive value shows that the row was inserted.
            Assert.True(row.ID > 0);
        }
    }
}
