/*
 * An hourly slot that exposes its time line flag and can be reset.
 */
namespace RenveNia.Controls
{
    public interface IDailyEventItem : ISelectedDateItem, NNViewModel.IViewModel
    {
        bool ShowTimeLine { get; }
        void SetEmpty();
    }
}
