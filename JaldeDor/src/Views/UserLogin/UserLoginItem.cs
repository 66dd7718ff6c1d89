/*
 * Wraps one UserLoginModel as an editable, bindable row. UpdateView copies the model's fields into
 * properties and keeps the model as SelectedRow, HasChanged compares the two, and GetItem writes
 * the edits back into that same model. Edit opens AddUserView filled from this row, and Remove
 * passes the row to UserLoginList.Instance for deletion.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using JaldeDor.LoginInfo;
using NNViewModel;

namespace JaldeDor.Views.UserLogin
{
    public class UserLoginItem : ViewModel, IUserLoginItem, ITableItem<UserLoginModel>
    {
        public UserLoginItem(UserLoginModel item)
        {
            // Each row gets its own list of every access level.
            AccessLevelItems = new ObservableCollection<AccesLevelEnum>(Enum.GetValues(typeof(AccesLevelEnum)).Cast<AccesLevelEnum>().ToList());
            UpdateView(item);
            EditCommand = new Command(EditCommandExecute);
            RemoveCommand = new Command(RemoveCommandExecute);
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
        }

        public Command EditCommand
        {
            get; set;
        }

        private void EditCommandExecute()
        {
            ShowDialog(new AddUserView());
        }

        public Command RemoveCommand
        {
            get; set;
        }

        private void RemoveCommandExecute()
        {
            UserLoginList.Instance.DeleteItem(this);
        }

        public bool HasChanged()
        {
            if(SelectedRow == null)
                return false;
            // Each string is compared with Equals called on the model's value, so a null string in
            // the model throws; changing Username from "ann" to "anna" makes this true.
            return !SelectedRow.Email.Equals(Email) || !SelectedRow.Username.Equals(Username) || !SelectedRow.Password.Equals(Password) 
                            || !SelectedRow.ProfileRef.Equals(ProfileRef) || !SelectedRow.AppCode.Equals(AppCode) || SelectedRow.AccessLevel != AccessLevel;
        }

        /// <summary>
        /// Needs SelectedRow, which the constructor's UpdateView sets; the returned model is the
        /// same object, so HasChanged is false afterwards.
        /// </summary>
        public UserLoginModel GetItem()
        {
            SelectedRow.Email = Email;
            SelectedRow.Username = Username;
            SelectedRow.Password = Password;
            SelectedRow.ProfileRef = ProfileRef;
            SelectedRow.AppCode = AppCode;
            SelectedRow.AccessLevel = AccessLevel;
            return SelectedRow;
        }

        public void UpdateView(UserLoginModel item)
        {
            // Clearing SelectedRow first makes HasChanged report false while the fields are partly
            // copied; setting it last restores the comparison once every field matches the model.
            SelectedRow = null;
            Email = item.Email;
            Username = item.Username;
            Password = item.Password;
            ProfileRef = item.ProfileRef;
            AppCode = item.AppCode;
            AccessLevel = item.AccessLevel;
            SelectedRow = item;
        }

        void ShowDialog<T>(T dlg) where T : Window
        {
            dlg.Owner = Application.Current.MainWindow;
            var dataModel = dlg.DataContext as AddUserViewModel;
            // Only name, password and access level are prefilled; RetypePassword stays empty, so
            // the dialog's IsDirty is false until the password is typed again.
            dataModel.UserName = Username;
            dataModel.Password = Password;
            dataModel.AccessLevelItem = AccessLevel;
            // Edits are copied back only on a true dialog result; Email, ProfileRef and AppCode
            // are never touched here.
            if (dlg.ShowDialog().GetValueOrDefault())
            {
                Username = dataModel.UserName;
                Password = dataModel.Password;
                AccessLevel = dataModel.AccessLevelItem;
            }
        }

        public ObservableCollection<AccesLevelEnum> AccessLevelItems
        {
            get { return GetValue<ObservableCollection<AccesLevelEnum>>(); }
            set { SetValue(value); }
        }

        public UserLoginModel SelectedRow { get; private set; }

        public string Email
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Username
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Password
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string ProfileRef
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string AppCode
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public AccesLevelEnum AccessLevel
        {
            get { return GetValue<AccesLevelEnum>(); }
            set { SetValue(value); }
        }
    }
}
