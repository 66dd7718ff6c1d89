/*
 * Holds what the add-user dialog edits: a user name, a password typed twice, and an access level
 * picked from every value of AccesLevelEnum. Each idle pass sets IsDirty to whether the
 * credentials are complete and matching.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using JaldeDor.LoginInfo;

namespace JaldeDor.Views.UserLogin
{
    public class AddUserViewModel : NNViewModel.ElementViewModel
    {
        public AddUserViewModel() : base()
        {
            // Nothing in this model sets it to anything but Hidden.
            IsTestLoginVisible = System.Windows.Visibility.Hidden;
            AccessLevelItems = new ObservableCollection<AccesLevelEnum>(Enum.GetValues(typeof(AccesLevelEnum)).Cast<AccesLevelEnum>().ToList());
        }

        protected override void Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            IsDirty = IsCrodentialValid();
        }

        /// <summary>
        /// True only when all three strings are non-empty and the passwords match exactly;
        /// String.Equals is ordinal, so "abc" and "ABC" fail.
        /// </summary>
        bool IsCrodentialValid()
        {
            if(string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(RetypePassword))
                return false;
            return Password.Equals(RetypePassword);
        }

        public System.Windows.Visibility IsTestLoginVisible
        {
            get { return GetValue<System.Windows.Visibility>(); }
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

        public string RetypePassword
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<AccesLevelEnum> AccessLevelItems
        {
            get { return GetValue<ObservableCollection<AccesLevelEnum>>();}
            set { SetValue(value); }
        }

        public AccesLevelEnum AccessLevelItem
        {
            get { return GetValue<AccesLevelEnum>(); }
            set { SetValue(value); }
        }
    }
}
