using JaldeDor.Views.UserLogin;
using JaldeDor.SQLDatabase;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace JaldeDor.LoginInfo
{
    public class UserLoginTable : DatabaseModel<UserLoginModel>
    {
        public UserLoginTable(IJaldeDor database)
            :base("UserLoginTable", database)
        {

        }

     

        public override async Task<bool> AddNew(UserLoginModel model)
        {                 
            model.ID = await SetItem(model);

            return Items.Any(i => i.ID == model.ID);

        }

    }
    public class UserLoginModel : IUserLoginItem, IDataRow
    {
        [System.ComponentModel.DisplayName("ID")]
        [System.ComponentModel.Description("PRIMARY KEY")]
        public int ID { get; set; } = -1;

        [System.ComponentModel.DisplayName("Email")]
        public string Email { get; set; } = string.Empty;

        [System.ComponentModel.DisplayName("Username")]
        public string Username { get; set; } = string.Empty;

        [System.ComponentModel.DisplayName("Password")]
        public string Password { get; set; } = string.Empty;

        [System.ComponentModel.DisplayName("Profile Ref")]
        public string ProfileRef { get; set; } = string.Empty;

        [System.ComponentModel.DisplayName("App Code")]
        public string AppCode { get; set; } = string.Empty;

        [System.ComponentModel.DisplayName("Access Level")]
        public AccesLevelEnum AccessLevel { get; set; } = AccesLevelEnum.User;
    }
}
