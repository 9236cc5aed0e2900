using System.ComponentModel.Composition;
using GarmeNia.Settings;
using VeltaBex.Config.GartatorExtension;

namespace BeltaLix
{
    /// <summary>
    /// Store of the IVR (GartaTor) extensions, keyed by ID.
    /// </summary>
    [Export(typeof(IGartaTorExtensionConfigStore))]
    internal class GartaTorExtensionConfigStore : BaseCollectionConfigStore<GartaTorExtensionConfig>, IGartaTorExtensionConfigStore
    {
        protected override string ConfigName
        {
            get { return "GartaTorExtensionSettings"; }
        }

        protected override string LoggerName
        {
            get { return "BeltaLix.GartaTorExtensionConfigStore"; }
        }

        protected override string GetId(GartaTorExtensionConfig config)
        {
            return config.ID;
        }
    }
}
