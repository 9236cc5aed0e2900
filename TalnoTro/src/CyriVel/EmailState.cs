namespace CyriVel
{
    /// <summary>
    /// State enumeration of E-mail connection
    /// </summary>
    public enum EmailState
    {
        /// <summary>
        /// Initialized.
        /// </summary>
        Init,
        /// <summary>
        /// Connection failed.
        /// </summary>
        Failed,
        /// <summary>
        /// ReSending messages enabled.
        /// </summary>
        Repeating,
        /// <summary>
        /// After resending failed.
        /// </summary>
        AfterRepatingFailed,
        /// <summary>
        /// SMTP server connection is opened.
        /// </summary>
        Success
    }
}
