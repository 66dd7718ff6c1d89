using System;
using RalleLor.Communication.CustomerReminder;
using RalleLor.DataModel;
using RalleLor.Products.Parts;
using RalleLor.WorkDetail.WorkSheet;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Rules of the workshop windows that hold without WPF: job sheet rows, part prices and the
    /// due dates and stored records of reminders.
    /// </summary>
    public class WorkshopRuleTests
    {
        [Fact]
        public void JobSheetRowPricesItsLineAndWritesItBack()
        {
            int totals = 0;
            var line = new WorkDetailDto { PartNumber = "BP1", Description = "Brake pads", DQty = 2, UnitPrice = 12.5 };
            var row = new JobSheetItem(() => totals++, line);
            Assert.Equal(25, row.RetailPrice);
            Assert.False(row.HasChanged());

            totals = 0;
            row.Qty = 3;
            Assert.Equal((37.5, 1), (row.RetailPrice, totals));
            Assert.True(row.HasChanged());

            Assert.Same(line, row.NewValue());
            Assert.Equal((3, 3.0, 37.5), (line.Qty, line.DQty, line.Total));
            Assert.False(row.HasChanged());

            Assert.True(new JobSheetItem(null).IsEmpty());
            Assert.False(new JobSheetItem(null, new WorkDetailDto { Description = "Wiper" }).IsEmpty());
        }

        [Fact]
        public void PartRetailPriceIsTradePriceWithMarkUp()
        {
            var stock = new StockItemDto { PartNumber = "F1", UnitTradePrice = 20, MarkUp = 25, UnitRetailPrice = 99 };
            var part = new PartViewModel(stock);
            Assert.Equal(25, part.UnitRetailPrice);

            part.MarkUp = 0;
            Assert.Equal(20, part.UnitRetailPrice);
            Assert.True(part.HasChanged());
            Assert.Equal(20, ((StockItemDto)part.GetPart()).UnitRetailPrice);
            Assert.False(part.HasChanged());
        }

        [Fact]
        public void ReminderDueDateMovesIntoTheChosenRange()
        {
            int year = DateTime.Now.Year;
            // Same month as the start of the range: the range's year.
            Assert.Equal(new DateTime(year + 1, 6, 10), ReminderListItem.CalculateDate(new DateTime(year + 1, 6, 1), new DateTime(year + 1, 7, 1), new DateTime(year - 1, 6, 10)));
            // A range running into next year: next year up to its last month, this year after it.
            Assert.Equal(new DateTime(year + 1, 1, 3), ReminderListItem.CalculateDate(new DateTime(year, 11, 1), new DateTime(year + 1, 1, 31), new DateTime(year - 1, 1, 3)));
            Assert.Equal(new DateTime(year, 12, 3), ReminderListItem.CalculateDate(new DateTime(year, 11, 1), new DateTime(year + 1, 1, 31), new DateTime(year - 1, 12, 3)));
            // Otherwise this year.
            Assert.Equal(new DateTime(year, 3, 3), ReminderListItem.CalculateDate(new DateTime(year, 5, 1), new DateTime(year, 6, 1), new DateTime(year - 1, 3, 3)));
        }

        [Fact]
        public void ReminderRowLeavesTheStoredDateAndMessage()
        {
            // The list is built again on each change of dates from the same stored records: a row
            // must not mark last year's reminder as sent this year, nor lose its message.
            var lastYear = DateTime.Now.AddYears(-1).ToShortDateString();
            var stored = new ReminderSentDto { DateSent = lastYear, MessageSent = "Last year's MOT" };
            var customer = new CustomerDetailDto { ID = 4, CustomerRef = "C4" };
            var vehicle = new VehicleDetailDto { ID = 7, VehicleRef = "V7", CustomerRef = "C4" };
            new ReminderListItem(DateTime.Now.AddDays(10), RemainderEnum.MOT, customer, vehicle, stored);
            Assert.Equal((lastYear, "Last year's MOT"), (stored.DateSent, stored.MessageSent));
        }
    }
}
