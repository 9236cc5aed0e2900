using System.ServiceModel;
using VeltaBex.Config.RingGroup;
using VeltaBex.GUI.Abstract;

namespace ZenvoNo.GUI.RingGroup
{
    [ServiceContract]
    public interface IRingGroupsGUIService : IExtensionGUIService<RingingGroupConfig>
    {
    }
}
