/*
 * WCF contract adding GSM modem autodetection to the shared SMS config operations: begin or stop
 * detection on a port, then fetch results by driver id.
 */
using VeltaBex.GUI.Abstract;
using PridaRa;
using PridaRa.Config;
using BrireRex.GUI.ViewModels;
using System.ServiceModel;

namespace BrireRex.GUI
{
    [ServiceContract]
    interface IGsmModemGUIService : ISmsCommonGUIService<ConfigGSMModemDriver>
    {
        [OperationContract]
        bool AutodetectGsmModem(string drvId, string portName);

        [OperationContract]
        bool AutodetectGsmModemStop(string drvId, string portName);

        [OperationContract]
        GsmModemAutodetectionResult GetGsmModemDetectionResult(string drvId);
    }
}
