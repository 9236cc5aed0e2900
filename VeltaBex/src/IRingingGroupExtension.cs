using System.Collections.Generic;
using VeltaBex.Config.RingGroup;

namespace VeltaBex
{
    /// <summary>
    /// Extension that rings its member extensions using the configured ringing strategy.
    /// </summary>
    public interface IRingingGroupExtension : Ozeki.VoIP.PBX.Extensions.IExtension, Ozeki.VoIP.IExtensionBase, IMainCallGetter
    {
        /// <summary>
        /// These are the extensions that should be rang when somebody calls this ringing group
        /// </summary>
        List<string> Members { get; }
        /// <summary>
        /// This determines how the ringing group should be ringing the members
        /// </summary>
        RingingStrategyType RingingStrategy { get; }

        /// <summary>
        /// Applies a new ring group configuration to this existing extension.
        /// </summary>
        void Modify(RingingGroupConfig config);
    }
}
