using NNViewModel;

namespace JaldeDor
{
	/// <summary>
	/// Base of the view model of one login entry. The entry's application key is an opaque code
	/// that records no date, so ExpiryDate only says whether a key is held.
	/// </summary>
	public abstract class DatabaseViewModel : ViewModel
	{
		protected DatabaseViewModel(string appKey, string appCode)
		{
			ExpiryDate = string.IsNullOrEmpty(appKey) ? "No application key" : "No expiry date recorded";
		}

		public string ExpiryDate
		{
			get { return GetValue<string>(); }
			private set { SetValue(value); }
		}
	}
}
