/*
 * Keeps the echo/sound test extension configurations as a collection stored under the settings
 * name "EchoSoundSettings". Each item is keyed by its ID, and the base class supplies the storage
 * logic.
 */
using System.ComponentModel.Composition;

using VeltaBex.Config.EchoSound;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace JalriDex.Config
{
    [Export(typeof(IEchoSoundConfigStore))]
    internal class EchoSoundConfigStore : BaseCollectionConfigStore<EchoSoundConfig>, IEchoSoundConfigStore
    {
        protected override string ConfigName
        {
            get { return "EchoSoundSettings"; }
        }

        /// <summary>
        /// Items are keyed by ID, the same value the service compares with each running extension's
        /// ExtensionID.
        /// </summary>
        protected override string GetId(EchoSoundConfig config)
        {
            return config.ID;
        }

        protected override string LoggerName
        {
            get { return "JalriDex.Config.EchoSoundConfigStore"; }
        }
    }
}
