using System.ServiceModel;
using PridaRa.Config;
using VeltaBex.GUI.Abstract;

namespace BrireRex.GUI
{
    /// <summary>
    /// GUI service of one kind of SMS outside line.
    /// </summary>
    [ServiceContract]
    public interface ISmsCommonGUIService<T> : IExtensionGUIService<T>
    {
    }

    [ServiceContract]
    public interface ISmppGUIService : ISmsCommonGUIService<ConfigSmppDriver>
    {
    }
}
