/*
 * Engine operations that enable or disable a driver and control GSM modem port autodetection, each
 * by driver id.
 */
namespace BrireRex
{
  interface ISmsEngine
  {
    void EnableOrDisableDriver(string drvid, bool desiredState);
    
    bool AutodetectGsmModem(string drvid, string portName);
    void AutodetectGsmModemStop(string drvid);
    PridaRa.GsmModemAutodetectionResult GetGsmModemDetectionResult(string drvId);
  }
}
