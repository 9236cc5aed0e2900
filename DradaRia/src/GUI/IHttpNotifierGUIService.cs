using System.Collections.Generic;
using System.ServiceModel;
using DradaRia.Config;
using VeltaBex.GUI.Abstract;

namespace DradaRia.GUI
{
    [ServiceContract]
    public interface IHttpNotifierGUIService : IEntityConfigGUIService<HttpNotifier>
    {
        [OperationContract]
        List<string> GetApiExtensions();
    }
}
