using System.ServiceModel;
using VeltaBex.Config.SIPTrunk;
using VeltaBex.GUI.Abstract;

namespace TalveRia.GUI
{
    /// <summary>
    /// GUI service of the PSTN device outside lines.
    /// </summary>
    [ServiceContract]
    public interface ISIPTrunkingGUIService : IExtensionGUIService<PSTNConfig>
    {
    }
}
