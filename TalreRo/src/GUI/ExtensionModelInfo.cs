namespace TalreRo.GUI
{
    /// <summary>
    /// Holds details of an extension to be used when generating html for grids
    /// </summary>
    class ExtensionModelInfo
    {
        /// <summary>
        /// Only the user name is optional and defaults to null; every other value is required and
        /// is stored as given, without checks.
        /// </summary>
        public ExtensionModelInfo(string extensionId, string extensionType, string extensionDetailsUrl, string userId, string userName = null)
        {
            ExtensionId = extensionId;
            ExtensionType = extensionType;
            ExtensionDetailsUrl = extensionDetailsUrl;
            UserId = userId;
            UserName = userName;
        }

        /// <summary>
        /// Id of the extension
        /// </summary>
        public string ExtensionId { get; private set; }

        /// <summary>
        /// Type of the extension
        /// </summary>
        public string ExtensionType { get; private set; }

        /// <summary>
        /// Details url of the extension
        /// </summary>
        public string ExtensionDetailsUrl { get; private set; }

        /// <summary>
        /// Id of the user to which the extension is related
        /// </summary>
        public string UserId { get; private set; }

        /// <summary>
        /// Name of the user to which the extension is related
        /// </summary>
        public string UserName { get; private set; }
    }
}
