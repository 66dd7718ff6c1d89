using System.ComponentModel;

namespace JaldeDor.LoginInfo
{
    /// <summary>
    /// Values run from Administrator at zero down to User; the Description attributes supply
    /// display names, so renaming a member leaves its shown text unchanged.
    /// </summary>
    public enum AccesLevelEnum
	{
        /// <summary>
        /// The administrator
        /// </summary>
        [Description("Administrator")] Administrator,
		/// <summary>
		/// The power
		/// </summary>
		[Description("Power user")] Power,
		/// <summary>
		/// The user
		/// </summary>
		[Description("User")] User,
	}
}
