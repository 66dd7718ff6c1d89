/*
 * Keeps the user logins of one database as UserLoginItem rows over a UserLoginTable. Each Create
 * replaces the static Instance, and deletions report the removed row through the static UpdateView
 * callback.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace JaldeDor.Views.UserLogin
{
    public class UserLoginList : TableList<LoginInfo.UserLoginTable, LoginInfo.UserLoginModel, UserLoginItem>
    {
        public static Action<UserLoginItem> UpdateView;
        public static UserLoginList Instance { get; private set; }

        private UserLoginList(DatabaseItem databaseItem) : base(databaseItem)
        {
            Instance = this;
        }

        public static UserLoginList Create(DatabaseItem databaseItem)
        {
            return new UserLoginList(databaseItem);
        }

        public override bool Exists(LoginInfo.UserLoginModel model)
        {
            // Matches by user name only, with case-sensitive ordinal ==.
            return Items.Any(x => x.Username == model.Username);
        }

        public override async Task AddNew(LoginInfo.UserLoginModel model)
        {
            await SetItem(model);
        }

        public override void DeleteItem(UserLoginItem item)
        {
            // Removes the row's underlying model, then lets the registered view refresh its rows.
            Table.DeleteItem(item.SelectedRow);
            UpdateView?.Invoke(item);
        }
    }
}
