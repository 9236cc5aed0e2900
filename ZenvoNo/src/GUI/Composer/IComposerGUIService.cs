/*
 * WCF service contract with one operation that returns the composer GUI model.
 */
using System.ServiceModel;

namespace ZenvoNo.GUI.Composer
{
    [ServiceContract]
    interface IComposerGUIService
    {
        [OperationContract]
        ComposerGUIModel GetGUIModel();
    }
}
