namespace JaldeDor
{
	/// <summary>
	/// Connection details for any supported database type; DatabaseType is read-only, so each
	/// implementation fixes its own type.
	/// </summary>
	public interface ILoginDetail : IDataRow
    {
        /// <summary>
        /// Gets the type of the database.
        /// </summary>
        /// <value>
        /// The type of the database.
        /// </value>
        DatabaseTypeEnum DatabaseType { get; }
		/// <summary>
		/// Gets or sets the ip.
		/// </summary>
		/// <value>
		/// The ip.
		/// </value>
		string IP { get; set; }
		/// <summary>
		/// Gets or sets the port.
		/// </summary>
		/// <value>
		/// The port.
		/// </value>
		string Port { get; set; }
		/// <summary>
		/// Gets or sets the name of the data source.
		/// </summary>
		/// <value>
		/// The name of the data source.
		/// </value>
		string DataSource { get; set; }
		/// <summary>
		/// Gets or sets the data source path.
		/// </summary>
		/// <value>
		/// The data source path.
		/// </value>
		string DataSourcePath { get; set; }
		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		/// <value>
		/// The name of the user.
		/// </value>
		string UserName { get; set; }
		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>
		/// The password.
		/// </value>
		string Password { get; set; }
	}
}
