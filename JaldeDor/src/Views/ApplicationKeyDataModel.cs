/*
 * Adapts ApplicationKeyViewModel to a single DatabaseItem. AppCode and AppKey read and write
 * straight through to the item, and the item's PropertyChanged events are forwarded as this
 * model's change notifications. UpdateView switches to another item and unhooks the previous one,
 * so only the current item's changes reach the view. Fetching or creating a key goes through the
 * item's own key methods.
 */
using NNViewModel.ApplicationKey;
using System.ComponentModel;

namespace JaldeDor.Views
{
    public class ApplicationKeyDataModel : ApplicationKeyViewModel
    {
        DatabaseItem _databaseItem;

        public void UpdateView(DatabaseItem item)
        {
            if (_databaseItem != null)
            { _databaseItem.PropertyChanged -= OnDatabaseItemPropertyChanged; }
            _databaseItem = item;
            PropertyHasChanged(nameof(AppCode));
            PropertyHasChanged(nameof(AppKey));
            _databaseItem.PropertyChanged += OnDatabaseItemPropertyChanged;
        }

        private void OnDatabaseItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyHasChanged(e.PropertyName);
        }

        protected override bool GetKeyCommandCanExecute(object parameter)
        {
            return true;
        }

        protected override void GetKeyCommandExecute(object parameter)
        {
            base.GetKeyCommandExecute(parameter);
            _databaseItem.GetKey();
        }

		protected override string CreateKey()
		{
			// Without a connected database, no key is made and an empty string is returned.
			if (_databaseItem?.Database is null) return string.Empty;
			string appKey = base.CreateKey();
			// Not awaited, so the key is returned while it is still being stored.
			_databaseItem.ApplyKey(appKey);
			return appKey;
		}

		public override string AppCode {
			get { return _databaseItem?.AppCode; }
			set { _databaseItem.AppCode = value; }
		}

		public override string AppKey
		{
			get { return _databaseItem?.AppKey; }
			set { _databaseItem.AppKey = value; }
		}

	}
}
