namespace JaldeDor
{
    /// <summary>
    /// Adds a second password entry and a validity flag on top of the connection details, for login
    /// forms that must confirm input.
    /// </summary>
    public interface ILogin : ILoginDetail
    {
        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        bool IsValid { get; }
        /// <summary>
        /// Gets or sets the retype password.
        /// </summary>
        /// <value>
        /// The retype password.
        /// </value>
        string RetypePassword { get; set; }
    }
}
