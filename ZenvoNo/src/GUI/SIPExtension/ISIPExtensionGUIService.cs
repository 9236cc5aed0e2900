/*
 * WCF contract for SIP extension GUI operations that extends the generic extension GUI service and
 * adds a lookup of PBX settings.
 */
using VeltaBex.Config.SIP;
using VeltaBex.GUI.Abstract;
using System.ServiceModel;

namespace ZenvoNo.GUI.SIPExtension
{
    [ServiceContract]
    public interface ISIPExtensionGUIService : IExtensionGUIService<SIPExtensionInfo>
    {
        [OperationContract]
        VeltaBex.Config.PBX.PBXConfig GetPBXSettings();
    }
}
