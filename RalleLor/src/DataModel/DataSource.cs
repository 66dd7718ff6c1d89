/*
 * Holds a single static instance that carries the table models and the signed-in user for the
 * application. Initialise picks and connects a database. On a worker thread it then records the
 * user and access level, creates one model per table keyed by its type, refreshes them all with
 * Reset and sends a LoginNotification. Other code reaches the tables through Tables, which waits
 * until no table reports IsBusy. A ResetDatabaseNotification reloads every table and then requests
 * the appointment view.
 */
namespace RalleLor.DataModel
{
    using RenveNia;
    using JaldeDor;
    using JaldeDor.LoginInfo;
    using JaldeDor.SQLDatabase;
    using JaldeDor.Views;
    using RalleLor.Appointment;
    using RalleLor.Custormer;
    using RalleLor.Staff;
    using CynoRel;
    using NNViewModel;

    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;

    public class DataSource
    {
        /// <summary>
        /// The instance returned by Initialise and Tables, created in the static constructor.
        /// </summary>
        private static DataSource _dataSource; 
        /// <summary>
        /// Table models keyed by their own type. This stays empty until Initialise(DatabaseItem)
        /// fills it, so the table properties throw KeyNotFoundException before then.
        /// </summary>
        private static Dictionary<System.Type, IRefreshDatabase> _tables;

        public static IJaldeDor Database { get; private set; }

        public DatabaseItem DatabaseItem { get; private set; }

        public static AccesLevelEnum AccessLevel { get; private set; } = AccesLevelEnum.Guest;
        public static UserLoginModel SelectedUser { get; private set; }

        /// <summary>
        /// The default user has User level while AccessLevel starts at Guest;
        /// Initialise(DatabaseItem) decides which of the two is kept.
        /// </summary>
        static DataSource()
        {
            _tables = new Dictionary<System.Type, IRefreshDatabase>();
            _dataSource = new DataSource();
            SelectedUser = new UserLoginModel()
            {
                AccessLevel = AccesLevelEnum.User
            };
            // The static constructor registers this handler once; it refreshes every table and
            // then navigates to the appointment view.
            NavigationMessenger.Register<ResetDatabaseNotification>(_dataSource,
                async n =>
                {
                    await Reset();
                    NavigationMessenger.Send<BookAppointmentView>(new BookAppointmentView(), null);
                }
            );
        }

        /// <summary>
        /// Full start-up path: load the database list, let the user pick one, connect, then load
        /// the tables.
        /// </summary>
        public static async Task<DataSource> Initialise()
        {
            using (MessageWindow dlg = MessageWindow.ShowMessageView("Initialise database"))
            {
                DatabaseCollection.Initialise();
            }
            // SelectDatabase may shut the application down if the user declines to choose a
            // database.
            await _dataSource.SelectDatabase();
            return await Initialise(await DatabaseCollection.Instance.ConnectToSelectedDatabaseItem());
        }

        /// <summary>
        /// DatabaseItem is set on the caller's thread. Everything else, table loading included,
        /// runs in a thread-pool task whose result is the shared instance.
        /// </summary>
        public static Task<DataSource> Initialise(DatabaseItem databaseItem)
        {
            _dataSource.DatabaseItem = databaseItem;

            return Task.Run(async () =>
            {
                Database = databaseItem.Database;

                // A stored user with a positive ID is adopted along with its access level.
                // Otherwise the default user takes the current AccessLevel, so on first start it
                // drops from User to Guest.
                if (databaseItem.SelectedUser.ID > 0)
                {
                    SelectedUser = databaseItem.SelectedUser ?? SelectedUser;
                    AccessLevel = SelectedUser.AccessLevel;
                }
                else
                {
                    SelectedUser.AccessLevel = AccessLevel;
                }

                using (MessageWindow dlg = MessageWindow.ShowMessageView("Loading database"))
                {
                    // Indexer assignment replaces any model from an earlier Initialise, so a
                    // second run swaps in fresh models bound to the new Database.
                    _tables[typeof(BookAppointments)] = new BookAppointments(Database);
                    _tables[typeof(Communications)] = new Communications(Database);
                    _tables[typeof(CustomerDetails)] = new CustomerDetails(Database);
                    _tables[typeof(CustomerInvoice)] = new CustomerInvoice(Database);
                    _tables[typeof(BookedHolidays)] = new BookedHolidays(Database);
                    _tables[typeof(InventoryStocks)] = new InventoryStocks(Database);
                    _tables[typeof(RemindersSent)] = new RemindersSent(Database);
                    _tables[typeof(SkinLayouts)] = new SkinLayouts(Database);
                    _tables[typeof(StaffProfiles)] = new StaffProfiles(Database);
                    _tables[typeof(SupplierDetails)] = new SupplierDetails(Database);
                    _tables[typeof(StockList)] = new StockList(Database);
                    _tables[typeof(VehicleDetails)] = new VehicleDetails(Database);
                    _tables[typeof(WorkDetails)] = new WorkDetails(Database);
                    _tables[typeof(WPFDataTemplades)] = new WPFDataTemplades(Database);
                    // Reset runs only once all models exist, so every table is loaded before the
                    // LoginNotification goes out.
                    await Reset();
                }

                NavigationMessenger.Send<LoginNotification>(new LoginNotification(SelectedUser), null);

                return _dataSource;
            });
        }

        /// <summary>
        /// Uses the saved selection when there is one; once a database is chosen, by whichever
        /// route, it connects to it.
        /// </summary>
        private async Task SelectDatabase()
        {
            using (MessageWindow dlg = MessageWindow.ShowMessageView("Select database"))
            {
                DatabaseItem = await DatabaseCollection.Instance.GetSelectedDatabaseItem();
            }

            // Keeps asking until a database is chosen. Answering No calls Shutdown and stops asking.
            while (DatabaseItem == null)
            {

                if (MessageBox.Show(Application.Current.MainWindow, "Database not selected \nDo you want to create/Select a database", "Select Database", MessageBoxButton.YesNo, MessageBoxImage.Hand) == MessageBoxResult.No)
                {
                    Application.Current.Shutdown();
                    return;
                }
                Window window = new DatabaseCollectionView() { Owner = Application.Current.MainWindow };
                window.ShowDialog();
                DatabaseItem = await DatabaseCollection.Instance.GetSelectedDatabaseItem();
            }

            using (MessageWindow dlg = MessageWindow.ShowMessageView("Connect to database"))
            {
                DatabaseItem.Connect();
            }
        }

        /// <summary>
        /// Refreshes the tables one at a time in dictionary order, advancing the progress bar
        /// before each refresh.
        /// </summary>
        public static async Task Reset()
        {
            using (MessageWindow dlg = MessageWindow.ShowProgressBarView("Reset Database", 17))
            {
                foreach (IRefreshDatabase table in _tables.Values)
                {
                    dlg.IncrementProgressBar();
                    await table.Refresh();
                }
            }
        }

        /// <summary>
        /// Blocks the calling thread, checking every 50 ms, until no table reports IsBusy, then
        /// hands back the shared instance.
        /// </summary>
        public static DataSource Tables
        {
            get
            {
                while (_tables.Values.Any(v => v.IsBusy))
                {
                    Task.Delay(50).Wait();
                }
                return _dataSource;
            }
        }

        /// <summary>
        /// Each property looks up its model by type; the cast matches because Initialise stores
        /// each model under its own type.
        /// </summary>
        public BookAppointments BookAppointments => _tables[typeof(BookAppointments)] as BookAppointments;
        public Communications Communications => _tables[typeof(Communications)] as Communications;
        public CustomerDetails Customers => _tables[typeof(CustomerDetails)] as CustomerDetails;
        public CustomerInvoice CustomerInvoice => _tables[typeof(CustomerInvoice)] as CustomerInvoice;
        public BookedHolidays BookedHolidays => _tables[typeof(BookedHolidays)] as BookedHolidays;
        public InventoryStocks InventoryStocks => _tables[typeof(InventoryStocks)] as InventoryStocks;
        public RemindersSent RemindersSent => _tables[typeof(RemindersSent)] as RemindersSent;
        public SkinLayouts SkinLayouts => _tables[typeof(SkinLayouts)] as SkinLayouts; 
        public StaffProfiles StaffProfiles => _tables[typeof(StaffProfiles)] as StaffProfiles;
        public SupplierDetails SupplierDetail => _tables[typeof(SupplierDetails)] as SupplierDetails;
        public StockList StockList => _tables[typeof(StockList)] as StockList;
        public VehicleDetails Vehicles => _tables[typeof(VehicleDetails)] as VehicleDetails;
        public WorkDetails WorkDetail => _tables[typeof(WorkDetails)] as WorkDetails;
        public WPFDataTemplades WPFDataTemplades => _tables[typeof(WPFDataTemplades)] as WPFDataTemplades;
    }
}
