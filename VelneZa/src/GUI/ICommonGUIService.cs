/*
 * Generic service contract that joins the three configuration services for entity type T. It adds
 * one call that returns WebphoneConfig objects whatever T is.
 */
using System.Collections.Generic;
using System.ServiceModel;
using VeltaBex.GUI.Abstract;
using VelneZa.Config;
using VelneZa.GUI.Models;

namespace VelneZa.GUI
{
    [ServiceContract]
    public interface ICommonGUIService<T> : IExtensionGUIService<T>, IEntityConfigDetailsGUIService<T>, IEntityConfigGUIService<T>
    {
        [OperationContract]
        List<WebphoneConfig> GetWebphoneClientConfigs();
    }
}
