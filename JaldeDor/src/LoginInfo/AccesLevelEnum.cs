using System.ComponentModel;

namespace JaldeDor.LoginInfo
{
    /// <summary>
    /// Values run from Administrator at zero down to User, then the levels added after them, so
    /// stored values keep their meaning; the Description attributes supply display names, so
    /// renaming a member leaves its shown text unchanged.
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
		/// <summary>
		/// The shop, which sees every ribbon section.
		/// </summary>
		[Description("Shop")] Shop,
		/// <summary>
		/// The workshop, which may edit a worksheet until it has a work number.
		/// </summary>
		[Description("Work")] Work,
		/// <summary>
		/// A customer, who sees a worksheet without editing it.
		/// </summary>
		[Description("Customer")] Customer,
		/// <summary>
		/// The level before anyone has logged in.
		/// </summary>
		[Description("Guest")] Guest,
	}
}
