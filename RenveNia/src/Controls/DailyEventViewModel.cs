/*
 * Holds the 24 hourly slots of one day and routes an event to the slot whose date and hour match
 * its SelectedDate. UpdateTimeEvent replaces the slot's content with the event, AddToPanel stacks
 * events in it, and Clear returns all slots to placeholders; an event with no matching slot is
 * ignored. Each idle pass exposes the slot showing the time line as SelectedTime.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace RenveNia.Controls
{
    public class DailyEventViewModel : NNViewModel.ViewModel
    {
        #region Property

        DateTime _day;

        public IList<DailyEventItem> Times { get; } = new ObservableCollection<DailyEventItem>();

        #endregion

        #region Constructor

        public DailyEventViewModel(DateTime day)
        {
            _day = new DateTime(day.Year, day.Month, day.Day);

            for (int x = 0; x < 24; x++)
            {
                // Slots start from the time part of day, so a midnight date gives 00:00 through
                // 23:00, while _day keeps only the date for CompareDate.
                Times.Add(new DailyEventItem(day.AddHours(x)));
            }
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            if (Times.Count <= 0) return;
            SelectedTime = Times.FirstOrDefault(x => x.ShowTimeLine);
        }

        #endregion

        #region Method

        public void UpdateTimeEvent<T>(T model) where T : ISelectedDateItem
        {
            var item = Times.FirstOrDefault(t => t.CompareTo(model.SelectedDate));

            if (item != null)
            {
                item.EventObject = model;
            }
        }

        public void AddToPanel<T>(T model) where T : ISelectedDateItem
        {
            var item = Times.FirstOrDefault(t => t.CompareTo(model.SelectedDate));

            if (item != null)
            {
                var content = new ContentPresenter() { Content = model };
                // The first event in a slot finds the placeholder TextBlock, so the cast yields
                // null and a new StackPanel is made; later events in the same hour are appended to
                // it.
                var stack = item.EventObject as StackPanel ?? new StackPanel();
                stack.Children.Add(content);

                item.EventObject = stack;
            }
        }

        public bool CompareDate(DateTime dateTime)
        {
            return dateTime.Day == _day.Day && dateTime.Month == _day.Month && dateTime.Year == _day.Year;
        }

        public void Clear()
        {
            foreach (var item in Times)
            {
                item.SetEmpty();
            }
        }

        #endregion

        #region Property

        public IDailyEventItem SelectedTime { get => GetValue<IDailyEventItem>(); set => SetValue(value); }

        #endregion
    }
}
