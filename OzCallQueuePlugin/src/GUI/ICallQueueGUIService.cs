using VeltaBex.Config.CallQueues;
using VeltaBex.GUI.Abstract;
using System.ServiceModel;

namespace OzCallQueuePlugin.GUI
{
    [ServiceContract]
    public interface ICallQueueGUIService :
        IExtensionGUIService<CallQueueConfig>
    {
    }
}
