namespace JaldeDor.LoginInfo
{
    /// <summary>
    /// Carries the user login record that a login produced, so listeners receive the whole model
    /// rather than separate fields.
    /// </summary>
    public class LoginNotification
    {
        /// <summary>
        /// Gets the user login.
        /// </summary>
        /// <value>
        /// The user login.
        /// </value>
        public UserLoginModel UserLogin { get; }
        public LoginNotification(UserLoginModel userLogin)
        {
            UserLogin = userLogin;
        }
    }
}
