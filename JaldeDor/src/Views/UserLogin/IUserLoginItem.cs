using JaldeDor.LoginInfo;

namespace JaldeDor.Views.UserLogin
{
    /// <summary>
    /// Fields a user login view edits; AccessLevel uses the same levels as the stored login
    /// records.
    /// </summary>
    public interface IUserLoginItem
    {
        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>
        /// The email.
        /// </value>
        string Email { get; set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>
        /// The username.
        /// </value>
        string Username { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>
        /// The password.
        /// </value>
        string Password { get; set; }

        /// <summary>
        /// Gets or sets the profile reference.
        /// </summary>
        /// <value>
        /// The profile reference.
        /// </value>
        string ProfileRef { get; set; }
        /// <summary>
        /// Gets or sets the application code.
        /// </summary>
        /// <value>
        /// The application code.
        /// </value>
        string AppCode { get; set; }
        /// <summary>
        /// Gets or sets the access level.
        /// </summary>
        /// <value>
        /// The access level.
        /// </value>
        AccesLevelEnum AccessLevel { get; set; }
    }
}
