/*
 * Lets callers check a view for changes, read its modelT item, or refresh it.
 */
namespace JaldeDor
{
	public interface ITableItem<modelT>
	{
		bool HasChanged();
		modelT GetItem();
		void UpdateView(modelT item);
	}
}
