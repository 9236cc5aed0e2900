/*
 * WCF contract extending the SMPP server extension config service with a listening-port query.
 */
using VeltaBex.GUI.Abstract;
using PridaRa.Config;
using System.ServiceModel;

namespace BrireRex.GUI
{
    [ServiceContract]
    public interface ISmppServerExtensionGUIService :
        IExtensionGUIService<ConfigSmppServerExtension>
    {
        [OperationContract]
        int GetSmppServerListenedPort();
    }
}
