using VeltaBex.Config.EchoSound;
using VeltaBex.GUI.Abstract;
using System.ServiceModel;

namespace JalriDex.GUI
{
    [ServiceContract]
    public interface IEchoSoundGUIService :
        IExtensionGUIService<EchoSoundConfig>
    {
    }
}
