namespace ZenvoNo.Config
{
    using System.ComponentModel.Composition;

    using VeltaBex.Config.CallRecording;

    using GarmeNia.Settings;
    
    /// <summary>
    /// Stores the call-recording resend settings, keyed by each config's ID.
    /// </summary>
    [Export(typeof(IResenderConfigStore))]
    class ResenderConfigStore :
        BaseCollectionConfigStore<ResendObjectConfig>, IResenderConfigStore
    {
        #region Properties

        /// <summary>
        /// Gets the Logger name for the logging. It's value is ZenvoNo.Resender
        /// </summary>
        protected override string LoggerName
        {
            get { return "ZenvoNo.Resender"; }
        }

        /// <summary>
        /// Gets the config file name and its settings identifier. It's value is Resender
        /// </summary>
        protected override string ConfigName
        {
            get { return "Resender"; }
        }

        #endregion //Properties

        /// <summary>
        /// Gets the unique identifier of the grven config
        /// </summary>
        protected override string GetId(ResendObjectConfig config)
        {
            return config.ID;
        }
    }
}
