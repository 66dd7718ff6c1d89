/*
 * Stores user logins in "UserLoginTable" and keeps their passwords as salted PBKDF2 hashes. Every
 * save goes through SetItem, which hashes a plain password before the base class writes the row.
 * IsPassword checks typed text against the stored value with the same Hash settings, so saving and
 * checking must agree on them.
 */
using JaldeDor.Views.UserLogin;
using JaldeDor.SQLDatabase;
using System;
using System.Linq;
using System.Security.Cryptography;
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
            // The ID that SetItem returns is written back to the model; success means the base
            // class's Items holds a row with that ID.
            model.ID = await SetItem(model);

            return Items.Any(i => i.ID == model.ID);

        }

        /// <summary>
        /// A password is stored as a salted PBKDF2 hash, "PBKDF2$salt$hash"; one stored already
        /// hashed stays as it is.
        /// </summary>
        public override async Task<int> SetItem(UserLoginModel value)
        {
            // Text counts as hashed only when splitting on '$' yields exactly three parts and the
            // first is "PBKDF2"; "secret" splits into one part and is hashed.
            if (value.Password.Split('$') is not ["PBKDF2", _, _])
            {
                // Each save draws a fresh 16-byte salt, so one password saved twice gives two
                // different stored strings.
                byte[] salt = RandomNumberGenerator.GetBytes(16);
                value.Password = $"PBKDF2${Convert.ToBase64String(salt)}${Convert.ToBase64String(Hash(value.Password, salt))}";
            }
            return await base.SetItem(value);
        }

        /// <summary>
        /// Whether password is the one stored. A row stored before passwords were hashed holds it
        /// as typed.
        /// </summary>
        public static bool IsPassword(string stored, string password)
        {
            if (stored.Split('$') is not ["PBKDF2", string salt, string hash])
                return stored.Equals(password);
            // Malformed base64 in the salt or hash throws FormatException here; FixedTimeEquals
            // returns false when the lengths differ.
            return CryptographicOperations.FixedTimeEquals(Hash(password, Convert.FromBase64String(salt)), Convert.FromBase64String(hash));
        }

        static byte[] Hash(string password, byte[] salt)
        {
            // 100000 iterations of SHA-256 give 32 bytes; changing any of these makes every stored
            // hash fail to verify.
            return Rfc2898DeriveBytes.Pbkdf2(password, salt, 100000, HashAlgorithmName.SHA256, 32);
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
