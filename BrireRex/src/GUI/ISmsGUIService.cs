/*
 * WCF contract returning a driver's configuration by id and sending an SMS through a driver.
 */
using PridaRa;
using PridaRa.Config;
using System.ServiceModel;

namespace BrireRex.GUI
{
    [ServiceContract]
    interface ISmsGUIService
    {
        [OperationContract]
        ConfigDriverBase GetDriverConnectionbyID(string id);


        [OperationContract]
        OperationSendSmsResult SendSmsOnDriver(OperationSendSmsData data);
    }
}
