/*
 * Generic WCF contract over config type T adding modem autodetection, enabling or disabling a
 * driver by id, and returning a default T; its autodetection operations match
 * IGsmModemGUIService's signatures.
 */
using VeltaBex.GUI.Abstract;
using PridaRa;
using System.ServiceModel;

namespace BrireRex.GUI
{
    [ServiceContract]
    interface IVMGUIService<T> : IExtensionGUIService<T>
    {
        [OperationContract]
        bool AutodetectGsmModem(string drvId, string portName);

        [OperationContract]
        bool AutodetectGsmModemStop(string drvId, string portName);

        [OperationContract]
        GsmModemAutodetectionResult GetGsmModemDetectionResult(string drvId);

        [OperationContract]
        void EnableOrDisableDriver(string drvId, bool desiredState);

        [OperationContract]
        T GetDefault();
    }
}
