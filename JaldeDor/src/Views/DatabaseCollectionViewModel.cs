/*
 * View-model for the window that lists stored connection entries. On load it creates the list, key
 * and login sub-models, asks DatabaseCollection to reload, and shows the first entry. Selecting an
 * entry passes it to the name, key and login sub-models. Add and remove change storage, reload the
 * collection and then reselect by name or by index, while Apply saves every changed entry. An idle
 * handler keeps the visibility, the dirty flag and the remove command's state up to date.
 */
using NNViewModel;
using NNViewModel.ApplicationKey;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace JaldeDor.Views
{
    public class DatabaseCollectionViewModel : ElementViewModel
    {
        public DatabaseCollectionViewModel()
        {
            AddCommand = new Command(AddCommandExecute);
            RemoveCommand = new Command(RemoveCommandExecute, RemoveCommandCanExecute);
        }

        public Command AddCommand { get; set; }

        /// <summary>
        /// The name actually stored gets a counter added, so the reselect finds it by the name
        /// AddNew gives back.
        /// </summary>
        private async void AddCommandExecute(object parameter)
        {
            string filename = (await DatabaseCollection.Instance.AddNew("New Database")).DataSource;
            // The reload is async void. UpdateView then receives the reloaded item whose name
            // matches, or null.
            DatabaseCollection.Instance.UpdateDatebaseList(UpdateView, filename);
        }

        public Command RemoveCommand { get; set; }

        public bool RemoveCommandCanExecute(object parameter)
        {
            return DatabaseTreeItem is not null;
        }

        private void RemoveCommandExecute(object parameter)
        {
            // Only an explicit No cancels, and the dialog offers only Yes and No.
            if (MessageBox.Show("Do you want to remove\n " + Name, "Database List", MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.No)
            { return; }

            DatabaseCollection.Instance.DatabaseList.DeleteItem(DatabaseTreeItem.LoginDetails);
            // Keeps the old index, which UpdateView(int) clamps to the shorter list. For example,
            // removing the last of three entries at index 2 moves the selection to index 1.
            DatabaseCollection.Instance.UpdateDatebaseList(UpdateView, DatabaseTreeIndex);
        }

        /// <summary>
        /// The entries are stored before the window closes, so its caller reads them back.
        /// </summary>
        protected override async void ApplyExecute(object parameter)
        {
            await DatabaseCollection.Instance.ApplyChanges();
            base.ApplyExecute(parameter);
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            // LoginData is created in Loaded, so idle ticks before loading do nothing.
            if (LoginData == null) { return; }
            ShowLoginDetails = DatabaseTreeItem is null ? Visibility.Collapsed : Visibility.Visible;
            // Reads the static flag, which covers all entries.
            IsDirty = DatabaseCollection.HasChanged;
            RemoveCommand?.RaiseCanExecute();
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            // The sub-models are created before the reload because UpdateView uses them.
            DatabaseTreeList = new ObservableCollection<DatabaseItem>();
            ApplicationKeyData = new ApplicationKeyDataModel();
            LoginData = new Controls.LoginDetailCtrlModel();
            // Starts with the first entry selected.
            DatabaseCollection.Instance.UpdateDatebaseList(UpdateView, 0);
        }

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (base.PropertyHasChanged(propertyName) == false) return false;
            if (propertyName== nameof(DatabaseTreeItem))
            {
                // Choosing a tree item pushes it to the sub-models.
                UpdateView(DatabaseTreeItem);
            }
            return true;
        }

        void UpdateView()
        {
            // While the list is rebuilt, the public UpdateView overloads return at once.
            IsBusy = true;
            DatabaseTreeList.Clear();
            foreach (DatabaseItem databaseItem in DatabaseCollection.Instance.DatabaseItems)
            {
                DatabaseTreeList.Add(databaseItem);
            }
            IsBusy = false;
        }

        public void UpdateView(int index)
        {
            if (IsBusy) { return; }
            UpdateView();
            // An index past the end becomes the last position. With an empty list that is -1.
            if (DatabaseTreeList.Count() <= index)
            {
                index = DatabaseTreeList.Count() - 1;
            }
            DatabaseTreeIndex = index;
        }

        public void UpdateView(DatabaseItem item)
        {
            // Does nothing for null or while the list is being rebuilt.
            if (item is null || IsBusy) { return; }
            // An item not found in the list, such as a new object created by a reload, triggers a
            // rebuild first.
            if (DatabaseTreeList.Contains(item) == false)
            { UpdateView(); }
            Name = item.DataSource;
            ApplicationKeyData.UpdateView(item);
            LoginData.UpdateView(item);
        }

        private void UpdateKey(ApplicationKeyViewModel model)
        {
        }

        public string Name
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public ApplicationKeyDataModel ApplicationKeyData
        {
            get => GetValue<ApplicationKeyDataModel>();
            set => SetValue(value);
        }

        public ObservableCollection<DatabaseItem> DatabaseTreeList
        {
            get => GetValue<ObservableCollection<DatabaseItem>>();
            set => SetValue(value);
        }

        public DatabaseItem DatabaseTreeItem
        {
            get => GetValue<DatabaseItem>();
            set => SetValue(value);
        }

        public int DatabaseTreeIndex
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public Controls.LoginDetailCtrlModel LoginData
        {
            get => GetValue<Controls.LoginDetailCtrlModel>();
            set => SetValue(value);
        }

        public Visibility ShowLoginDetails
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }
    }
}
