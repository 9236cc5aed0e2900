/*
 * WCF service contract that extends IExtensionGUIService<ISDNProviderInfo> and adds calls for the
 * configured ISDN providers and the available controller names.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using VeltaBex.Config.ISDN;
using VeltaBex.GUI.Abstract;



namespace ElraRio.GUI
{
    [ServiceContract]
    public interface IISDNProvidersGUIService: IExtensionGUIService<ISDNProviderInfo>
    {
        [OperationContract]
        ICollection<ISDNProviderInfo> GetISDNProviders();
        [OperationContract]
        List<string> GetISDNControllers();


    }
}
