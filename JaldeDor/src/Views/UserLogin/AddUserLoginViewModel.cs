/*
 * Backs the window that lists one database's user logins. UpdateView(DatabaseItem) creates the
 * UserLoginList and must run before Loaded, which uses UserLoginList.Instance. Every refresh
 * awaits UpdateCollection, rebuilds UserLoginRows from the list's items and then moves
 * UserLoginIndex. Idle passes copy the list's HasChanged into IsDirty.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using System.Collections.Generic;
using JaldeDor.LoginInfo;

namespace JaldeDor.Views.UserLogin
{
    public class AddUserLoginViewModel : NNViewModel.ElementViewModel
    {
        public AddUserLoginViewModel() : base()
        {
            AddCommand = new NNViewModel.Command(AddCommandExecute);
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            if (UserLoginRows == null || UserLoginRows.Count == 0)
                return;
            IsDirty = UserLoginList.Instance.HasChanged;
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            // The method group binds to UpdateView(UserLoginItem), so a deletion in the list
            // refreshes these rows; UpdateView(0) then loads them and selects the first.
            UserLoginList.UpdateView = UpdateView;
            UpdateView(0);
        }

        /// <summary>
        /// The edited users are stored before the window closes.
        /// </summary>
        protected override void ApplyExecute(object parameter)
        {
            UserLoginList.Instance.Apply();
            base.ApplyExecute(parameter);
        }

        public NNViewModel.Command AddCommand
        {
            get; set;
        }

        private async void AddCommandExecute()
        {
            if (ShowDialog(new AddUserView(), out AddUserViewModel dataModel))
            {
                // Email, ProfileRef and AppCode are set to empty strings rather than left null,
                // because UserLoginItem.HasChanged calls Equals on each of them.
                await UserLoginList.Instance.AddNew(new UserLoginModel() { Email = string.Empty, Username = dataModel.UserName, Password = dataModel.Password, ProfileRef = string.Empty, AppCode = string.Empty, AccessLevel = dataModel.AccessLevelItem });
                UpdateView(0);
            }
        }

        public void UpdateView(DatabaseItem databaseItem)
        {
            UserLoginList.Create(databaseItem);
        }

        async Task UpdateView()
        {
            await UserLoginList.Instance.UpdateCollection();
            UserLoginRows = new ObservableCollection<UserLoginItem>(UserLoginList.Instance.Items);
        }

        /// <summary>
        /// Refreshes, then clamps the index to the last row: asking for 5 with 3 rows selects 2,
        /// and with no rows the index becomes -1.
        /// </summary>
        async void UpdateView(int index)
        {
            await UpdateView();
            if(index >= UserLoginRows.Count)
                index = UserLoginRows.Count - 1;
            UserLoginIndex = index;
        }

        /// <summary>
        /// IndexOf runs on the rows before the refresh, so after a deletion the same position stays
        /// selected: removing row 2 of 3 leaves 2 rows and selects 1, and a row not found gives -1.
        /// </summary>
        void UpdateView(UserLoginItem item)
        {
            UpdateView(UserLoginRows.IndexOf(item));
        }

        bool ShowDialog<T, M>(T dlg, out M model) where T : Window
        {
            dlg.Owner = Application.Current.MainWindow;
            model = (M)dlg.DataContext;
            return dlg.ShowDialog().GetValueOrDefault();
        }

        public ObservableCollection<UserLoginItem> UserLoginRows
        {
            get { return GetValue<ObservableCollection<UserLoginItem>>(); }
            set { SetValue(value); }
        }

        public UserLoginItem UserLoginRow
        {
            get { return GetValue<UserLoginItem>(); }
            set { SetValue(value); }
        }

        public int UserLoginIndex
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }
    }
}
