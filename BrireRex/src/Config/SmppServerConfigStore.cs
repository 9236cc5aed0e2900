using System;
using GarmeNia.Settings;
using PridaRa.Config;
using System.ComponentModel.Composition;
using BrireRex.Log;
using GarmeNia;

namespace BrireRex.Config
{
	/// <summary>
	/// Implements SMPP Server config store
	/// </summary>
    [Export(typeof(ISmppServerConfigStore))]
    class SmppServerConfigStore : BaseCollectionConfigStore<ConfigSmppServerExtension>, ISmppServerConfigStore
    {
        #region Public constants
	    /// <summary>
	    /// Name of the SMPP Server config
	    /// </summary>
        public const string Name = "SmppServerSettings";
        #endregion


        #region Protected overridden methods
        /// <summary>
        /// Gets the logger name
        /// </summary>
        protected override string LoggerName
        {
            // Each store returns its own logger name, so log output can be filtered per store.
            get { return "BrireRex.Config.SmppServerConfigStore"; }
        }
        /// <summary>
        /// Gets the config name
        /// </summary>
        protected override string ConfigName
        {
            // Name is the key this collection is stored under in the settings store.
            get { return Name; }
        }

        /// <summary>
        /// Gets the id of the config
        /// </summary>
        /// <param name="config">A <see cref="ConfigSmppServerExtension"/> object</param>
        /// <returns>A <see cref="System.String"/> which represents the id of the config</returns>
        protected override string GetId(ConfigSmppServerExtension config)
        {
            // The ID is what the base store uses to tell SMPP server configs apart.
            return config.ID;
        }
        #endregion

    }
}
