/*
 * Drives the login panel: UpdateView loads the database list and picks the entry flagged
 * IsSelected, a changed SelectedDatabase connects and creates a UserLoginTable, and a changed
 * LoginTable starts reading its users into UserList. Each idle pass recomputes the database
 * buttons and re-queries LoginCommand, whose check looks for a user matching the typed name and
 * password. Logging in stores that user on the selected database and hands the database to the
 * callback given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using JaldeDor.LoginInfo;
using NNViewModel;

namespace JaldeDor.Views.UserLogin
{
    public class UserLoginViewModel : ViewModel
    {
        /// <summary>
        /// Null with the parameterless constructor; a login then only sets SelectedUser.
        /// </summary>
        Action<DatabaseItem> ValidLogin;

        public UserLoginViewModel() : base()
        {
            ShowAddDatabase = Visibility.Collapsed;
            DatabaseCommand = new Command(DatabaseCommandExecute);
            LoginCommand = new Command(LoginCommandExecute, LoginCommandCanExecute);
        }

        public UserLoginViewModel(Action<DatabaseItem> validLogin) : this()
        {
            ValidLogin = validLogin;
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            ShowDatabaseButton();
            LoginCommand.RaiseCanExecute();
        }

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName))
                return false;
            switch (propertyName)
            {
            case nameof(SelectedDatabase):
                // No user of the entry chosen before can log in to this one.
                UserList = null;
                // When there is no entry or Connect fails, LoginTable and ExpiryDate keep their
                // old values, but UserList stays null, so no login is found.
                if (SelectedDatabase?.Connect() ?? false)
                {
                    LoginTable = new UserLoginTable(SelectedDatabase.Database);
                    ExpiryDate = SelectedDatabase.ExpiryDate;
                }
                break;
            case nameof(LoginTable):
                // Starts an asynchronous read; UserList stays null until it completes.
                ReadUserList();
                break;
            }
            return true;
        }

        public Command DatabaseCommand
        {
            get; set;
        }

        private async void DatabaseCommandExecute()
        {
            // With no listed databases or no selection, the database list opens; otherwise the
            // user logins of the selected database open. The list is reloaded whatever the dialog
            // returns.
            if (!(DatabaseList?.Count > 0) || SelectedDatabase is null)
                ShowDialog(new DatabaseCollectionView());
            else
                ShowDialog(new AddUserLoginView(SelectedDatabase));
            
            await UpdateView();
        }

        public Command LoginCommand
        {
            get; set;
        }

        bool LoginCommandCanExecute()
        {
            if(string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password))
                return false;
            return LoginUser() != null;
        }

        void LoginCommandExecute()
        {
            // If name, password and user list are unchanged since the CanExecute check, LoginUser
            // returns the cached user without checking the password again.
            SelectedDatabase.SelectedUser = LoginUser();
            ValidLogin?.Invoke(SelectedDatabase);
        }

        /// <summary>
        /// A stored password is slow to check on purpose, so the user that the typed name and
        /// password match is looked for again only when they, or the user list, change.
        /// </summary>
        UserLoginModel LoginUser()
        {
            // The tuple compares UserList by reference and the strings by value: one more typed
            // character reruns the search, and so does a freshly read list, even one with the same
            // users.
            if (!(UserList, UserName, Password).Equals(_loginKey))
            {
                _loginKey = (UserList, UserName, Password);
                // Usernames must match exactly; the first user whose stored password IsPassword
                // accepts wins, and a null UserList gives null.
                _loginUser = UserList?.FirstOrDefault(x => x.Username.Equals(UserName) && UserLoginTable.IsPassword(x.Password, Password));
            }
            return _loginUser;
        }

        (IEnumerable<UserLoginModel>, string, string) _loginKey;
        UserLoginModel _loginUser;

        /// <summary>
        /// An entry whose server can't be reached is not kept selected, and its message shows in
        /// the login panel, so that its Databases button opens the database list. So does the
        /// message of a local database that can't be read.
        /// </summary>
        public async Task UpdateView()
        {
            // The using block closes the message window through Dispose, also when the refresh
            // throws.
            using (MessageWindow.ShowMessageView("Update database list"))
            {
                try
                {
                    DatabaseCollection.Initialise();
                    await DatabaseCollection.Instance.UpdateDatebaseList();
                    DatabaseList = new ObservableCollection<DatabaseItem>(DatabaseCollection.Instance.DatabaseItems);
                    // An empty list leaves LoginStatus and SelectedDatabase as they were.
                    if (DatabaseList.Count > 0)
                    {
                        LoginStatus = null;
                        // No flagged entry gives null, which clears UserList through
                        // PropertyHasChanged.
                        SelectedDatabase = DatabaseList.FirstOrDefault(x => x.IsSelected);
                    }
                }
                catch (Exception ex)
                {
                    SelectedDatabase = null;
                    LoginStatus = ex.Message;
                }
            }
        }

        async void ReadUserList()
        {
            UserList = await LoginTable.GetItems();
        }

        void ShowDatabaseButton()
        {
            // A null DatabaseList gives null > 0, which is false.
            HasDatabase = DatabaseList?.Count > 0;
            // Collapsed only when a database is listed and its user list holds at least one user;
            // an empty or unread list shows it.
            ShowAddDatabase = (HasDatabase && UserList?.Count() > 0) ? Visibility.Collapsed : Visibility.Visible;
        }

        bool ShowDialog<T>(T dlg) where T : Window
        {
            dlg.Owner = Application.Current.MainWindow;
            return dlg.ShowDialog().GetValueOrDefault();
        }

        public ObservableCollection<DatabaseItem> DatabaseList
        {
            get { return GetValue<ObservableCollection<DatabaseItem>>(); }
            set { SetValue(value); }
        }

        public DatabaseItem SelectedDatabase
        {
            get { return GetValue<DatabaseItem>(); }
            set { SetValue(value); }
        }

        public Visibility ShowAddDatabase
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }

        public bool HasDatabase
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public string ExpiryDate
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string UserName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Password
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string LoginStatus
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public Visibility ShowUserLogin
        {
            get { return GetValue<Visibility>(); }
            set { SetValue(value); }
        }

        UserLoginTable LoginTable
        {
            get { return GetValue<UserLoginTable>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// A plain auto-property, so setting it goes through no PropertyHasChanged; OnIdle and
        /// LoginUser notice its changes by polling.
        /// </summary>
        IEnumerable<UserLoginModel> UserList
        {
            get; set;
        }
    }
}
