namespace JaldeDor
{
	/// <summary>
	/// Contains all supported database types.
	/// </summary>
	public enum DatabaseTypeEnum
	{
		/// <summary>
		/// None is zero, so an unset or default value means no database type has been chosen.
		/// </summary>
		None,
		/// <summary>
		/// The SQL compact
		/// </summary>
		SQLCompact = 1,
		/// <summary>
		/// The my SQL
		/// </summary>
		MySQL = 2,
		/// <summary>
		/// The access
		/// </summary>
		Access = 3
	}
}
