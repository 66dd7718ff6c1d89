/*
 * Carries one hourly slot as the message that DailyEventItem sends through NavigationMessenger
 * when that slot is double-clicked.
 */
namespace RenveNia.Controls
{
    public class CalendarDayValueChangedNotification
    {
        #region Property

        public IDailyEventItem Item { get; }

        #endregion

        #region Constructor

        public CalendarDayValueChangedNotification(IDailyEventItem item)
        {
            Item = item;
        }

        #endregion
    }
}
