/*
 * Tests the workshop program's tables against a MariaDB server and the lookups the windows make on
 * them. Each test connects, drops the tables it uses so no earlier row remains, builds each table
 * through Table, then saves rows with SetItem and queries them back. CheckReference runs the same
 * numbering check on all eight tables in the first test. Some checks read through a fresh table
 * object on the same database, so they see what was stored rather than only what one object keeps
 * in memory. The "MariaDB" collection keeps these tests from running in parallel with others in
 * that collection.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using JaldeDor;
using JaldeDor.SQLDatabase;
using RalleLor.DataModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The workshop program's tables on MariaDB, each made from its model as DataSource.Initialise
    /// makes it.
    /// </summary>
    [Collection("MariaDB")]
    public class WorkshopTableTests
    {
        /// <summary>
        /// Builds the table on the connection's database and awaits Refresh before handing it back,
        /// so every table starts from what the database holds.
        /// </summary>
        static async Task<T> Table<T>(DatabaseItem item, Func<IJaldeDor, T> create) where T : IRefreshDatabase
        {
            var table = create(item.Database);
            await table.Refresh();
            return table;
        }

        /// <summary>
        /// A new row gets the next number after the highest ID; a stored reference stays.
        /// </summary>
        static async Task CheckReference<T>(DatabaseModel<T> table, Func<T> create, Func<T, string> reference, string prefix) where T : class, IDataRow
        {
            var first = create();
            var second = create();
            await table.SetItem(first);
            await table.SetItem(second);
            // Both rows are created before either is saved, so SetItem gives out the references in
            // save order. The six-digit numbers start at 000001 only because the caller dropped
            // the table first.
            Assert.Equal((prefix + "000001", prefix + "000002"), (reference(first), reference(second)));

            // Saving a row that already has an ID must update it, not number it again. Single also
            // fails if the second save added a duplicate row.
            await table.SetItem(first);
            Assert.Equal(prefix + "000001", reference((await table.GetItems()).Single(i => i.ID == first.ID)));
        }

        [SkippableFact]
        public async Task EachTableNumbersItsNewRows()
        {
            var item = MariaDb.Connect();
            // Dropping first removes rows left by earlier runs, which would otherwise push the
            // expected numbers past 000001.
            MariaDb.Drop(item, "CustomerDetails", "VehicleDetails", "WorkDetails", "CustomerInvoice", "BookAppointments", "StaffProfiles", "BookedHolidays", "Communications");

            await CheckReference(await Table(item, db => new CustomerDetails(db)), () => new CustomerDetailDto(), c => c.CustomerRef, "CREF");
            await CheckReference(await Table(item, db => new VehicleDetails(db)), () => new VehicleDetailDto(), v => v.VehicleRef, "VREF");
            await CheckReference(await Table(item, db => new WorkDetails(db)), () => new WorkDetailDto(), w => w.WorkNumber, "WRK");
            await CheckReference(await Table(item, db => new CustomerInvoice(db)), () => new InvoiceDto(), i => i.InvoiceNumber, "INV");
            await CheckReference(await Table(item, db => new BookAppointments(db)), () => new BookAppointmentDto(), a => a.AppointmentRef, "AppREF");
            await CheckReference(await Table(item, db => new StaffProfiles(db)), () => new StaffProfileDto(), s => s.StaffProfileRef, "SPREF");
            // Every holiday row in this file is given a Comment of "Holiday".
            await CheckReference(await Table(item, db => new BookedHolidays(db)), () => new BookedHolidayDto { Comment = "Holiday" }, h => h.BookedHolidayRef, "BHOREF");
            await CheckReference(await Table(item, db => new Communications(db)), () => new CommunicationDto(), c => c.CommunicationRef, "ComREF");
        }

        [SkippableFact]
        public async Task CustomersVehiclesAndWorkAreFoundFromEachOther()
        {
            var item = MariaDb.Connect();
            MariaDb.Drop(item, "VehicleDetails", "WorkDetails", "CustomerInvoice", "BookAppointments");
            var vehicles = await Table(item, db => new VehicleDetails(db));
            var work = await Table(item, db => new WorkDetails(db));
            var appointments = await Table(item, db => new BookAppointments(db));

            var car = new VehicleDetailDto { CustomerRef = "CREF000001", CarMake = "Ford ", CarModel = "Focus" };
            await vehicles.SetItem(car);
            await vehicles.SetItem(new VehicleDetailDto { CustomerRef = "CREF000001", CarMake = "FORD", CarModel = "Fiesta" });
            await vehicles.SetItem(new VehicleDetailDto { CarMake = "Audi", CarModel = "A4" });

            Assert.Equal(2, vehicles.GetCustemerVehicle("CREF000001").Count());
            Assert.Empty(vehicles.GetCustemerVehicle(string.Empty));
            // "Ford " and "FORD" come back as one entry, so makes are trimmed, upper-cased, merged
            // and sorted.
            Assert.Equal(new[] { "AUDI", "FORD" }, vehicles.GetVehicleMake());
            // The make is matched regardless of case, yet only "FIESTA" is expected: the "Ford "
            // row with its trailing space is not among the results.
            Assert.Equal(new[] { "FIESTA" }, vehicles.GetVehicleModel("ford"));
            // Assert.Same shows that GetItem hands back the very object that was saved, not a copy
            // read from the database.
            Assert.Same(car, vehicles.GetItem(car.VehicleRef));

            var older = new WorkDetailDto { VehicleRef = car.VehicleRef, WorkNumber = "WRK000007", WorkDateTime = new DateTime(2024, 1, 5, 10, 0, 0) };
            var newer = new WorkDetailDto { VehicleRef = car.VehicleRef + " ", WorkNumber = "WRK000008", WorkDateTime = new DateTime(2024, 3, 5, 10, 0, 0) };
            await work.SetItem(older);
            await work.SetItem(newer);
            // The newer job's VehicleRef has a trailing space and is still found, so the
            // references are compared trimmed. The list is ordered newest WorkDateTime first.
            Assert.Equal(new[] { "WRK000008", "WRK000007" }, work.GetItems(car).Select(w => w.WorkNumber));
            // A new WorkDetails object reads the row from the database, proving the full date and
            // time were stored.
            Assert.Equal(new DateTime(2024, 1, 5, 10, 0, 0), (await new WorkDetails(item.Database).GetItems()).Single(w => w.WorkNumber == "WRK000007").WorkDateTime);
            // The leading space on the invoice's WorkNumber is ignored when matching.
            Assert.Equal(new[] { "WRK000007" }, work.GetItems(new InvoiceDto { WorkNumber = " WRK000007" }).Select(w => w.WorkNumber));

            var booking = new BookAppointmentDto { WorkNumber = "WRK000008" };
            await appointments.SetItem(booking);
            Assert.Equal(booking.AppointmentRef, appointments.GetAppointment(newer).AppointmentRef);
            // An empty work number finds no appointment and gives null instead of throwing.
            Assert.Null(appointments.GetAppointment(string.Empty));
        }

        [SkippableFact]
        public async Task HolidaysStockAndInventoryAreFoundAsTheWindowsAskForThem()
        {
            var item = MariaDb.Connect();
            MariaDb.Drop(item, "BookedHolidays", "StockList", "InventoryStocks");
            var holidays = await Table(item, db => new BookedHolidays(db));
            var stock = await Table(item, db => new StockList(db));
            var inventory = await Table(item, db => new InventoryStocks(db));

            await holidays.SetItem(new BookedHolidayDto { Comment = "Holiday", StartDate = new DateTime(2024, 12, 30), EndDate = new DateTime(2025, 1, 2) });
            await holidays.SetItem(new BookedHolidayDto { Comment = "Holiday", StartDate = new DateTime(2025, 6, 2), EndDate = new DateTime(2025, 6, 6) });
            // For an August date only the June holiday is expected, so the holiday spanning the
            // turn of the year is left out.
            Assert.Equal(new[] { new DateTime(2025, 6, 2) }, (await holidays.GetItems(new DateTime(2025, 8, 1))).Select(h => h.StartDate));

            var pads = new StockItemDto { SupplierName = "Parts Co", GroupName = "Brakes", PartNumber = "BP1", UnitRetailPrice = 25.5 };
            await stock.SetItem(pads);
            await stock.SetItem(new StockItemDto { SupplierName = "Other", GroupName = "Brakes", PartNumber = "BP2" });
            await stock.SetItem(new StockItemDto { SupplierName = "Other", GroupName = "Filters", PartNumber = "F1" });
            // Padding and case in the supplier name are ignored, so " parts co " finds "Parts Co".
            Assert.Equal(new[] { "BP1" }, stock.GetItems(" parts co ").Select(s => s.PartNumber));
            Assert.Equal(2, stock.GetGroupNames()["Brakes"].Count);
            // Read through a fresh StockList, so the fractional retail price is shown to survive
            // storage.
            Assert.Equal(25.5, (await new StockList(item.Database).GetItems()).Single(s => s.PartNumber == "BP1").UnitRetailPrice);

            // The part's group was edited after it went on the inventory list.
            await inventory.SetItem(new InventoryStockItemDto { GroupName = "Pads", PartNumber = "BP1" });
            await inventory.SetItem(new InventoryStockItemDto { GroupName = "Filters", PartNumber = "F1" });
            // The stock item's group is "Brakes" while the inventory row's is "Pads"; the row is
            // still removed, so deletion goes by part number.
            inventory.DeleteItem(pads);
            Assert.Equal(new[] { "F1" }, (await inventory.GetItems()).Select(i => i.PartNumber));
        }
    }
}
