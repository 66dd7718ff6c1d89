using NNViewModel;
using System;

namespace JaldeDor.Views.Controls
{
    /// <summary>
    /// The login details panel of the database list. The chosen entry is edited in place, and its
    /// database can be validated or created.
    /// </summary>
    public class LoginDetailCtrlModel : ViewModel
    {
        public LoginDetailCtrlModel()
        {
            ValidateCommand = new Command(ValidateCommandExecute);
            CreateCommand = new Command(CreateCommandExecute);
        }

        public void UpdateView(DatabaseItem item)
        {
            Item = item;
            Status = string.Empty;
        }

        public Command ValidateCommand { get; }
        /// <summary>
        /// Stores the entry's edits first, as Create does, so that Apply afterwards still has them.
        /// </summary>
        private async void ValidateCommandExecute()
        {
            if (Item.HasChanged) Item.ID = await DatabaseCollection.Instance.Apply(Item);
            Status = Item.ValidateDatabase() ? "The database can be opened" : "The database cannot be opened";
        }

        public Command CreateCommand { get; }
        /// <summary>
        /// Stores the entry's edits first, then connects, which creates a missing database file.
        /// A server that can't be reached is told in Status.
        /// </summary>
        private async void CreateCommandExecute()
        {
            try
            {
                Status = await Item.CreateDatabase() ? "The database is ready" : "The database cannot be opened";
            }
            catch (Exception ex)
            {
                Status = ex.Message;
            }
        }

        public DatabaseItem Item
        {
            get => GetValue<DatabaseItem>();
            set => SetValue(value);
        }

        public string Status
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
    }
}
