/*
 * Driver for a GSM modem that hands every operation to its current state object, which starts as a
 * "no connection" state. The serial port communicator is built first and shared with the modem
 * detector, so detection talks to the port through the same object the states use. The public
 * methods cast the current state to StateBaseGsmModem, which assumes every state the driver enters
 * derives from it. Detection results are assembled from the current state and the detector's found
 * settings.
 */
using log4net;
using GarmeNia;
using PridaRa;
using PridaRa.Config;
using BrireRex.Drivers.Common;
using BrireRex.Drivers.GsmModem.Detection;
using BrireRex.Drivers.GsmModem.States;
using BrireRex.Log;
using System.Collections;
using System.Collections.Generic;

namespace BrireRex.Drivers.GsmModem
{
  public class DriverGsmModem : Driverbase
  {

    internal SerialPortCommunicator communicator;
    internal ATCommandFactory comFact;
    internal GsmModemDetector modemDetector;
    //-> Smsmessage send fields
    internal List<string> CPMScommands;
    internal ArrayList CNMIcommands;
    internal int selectedMemory;
    internal int messageCount;
    internal int memorySize;
    internal int memoryPos;
    internal List<string> CSMScommands;
    //<- Smsmessage send fields
    private object locker = new object();
    public DriverGsmModem(ConfigGSMModemDriver config)
      : base(config, "GsmModemDriver")
    {

      communicator = new SerialPortCommunicator(this.logger);
      // The detector must be created after the communicator, because it receives that instance.
      modemDetector = new GsmModemDetector(communicator, logger, this.DriverId);
      comFact = new ATCommandFactory();

      // Setting the state last means it can use the fully built communicator, detector and
      // factory.
      this.CurrentState = new StateNoConnection(this);

      ILogEx.LogWithCode(logger, LogCodes.InfoGsmModemInitializingFinished);

    }

    public void SentAT(string command)
    {
      ((StateBaseGsmModem)this.CurrentState).SendAt(command);
    }

    public GsmModemAutodetectionResult GetGsmModemDetectionResult()
    {
      // While detection is still running, only the log collected so far is returned, with no port
      // settings.
      if (this.CurrentState is StateAutoDetecitonProgress)
      {
        return new GsmModemAutodetectionResult(
          GsmModemAutodetectionResult.DetectState.Processing,
          null, modemDetector.GetDetectionLog().ToArray(), "");
      }
      if (modemDetector.FoundedSettings != null)
      {
        // Success reports the port settings from the driver's config rather than from the
        // detector, plus the service centre address the detector found.
        return new GsmModemAutodetectionResult(
          GsmModemAutodetectionResult.DetectState.Completed,
          ((ConfigGSMModemDriver)this.Config).PortSettings,
          modemDetector.GetDetectionLog().ToArray(),
          modemDetector.FoundedSmsC);
      }
      else
      {
        return new GsmModemAutodetectionResult(
          GsmModemAutodetectionResult.DetectState.CompletedNotFound,
          null,
          modemDetector.GetDetectionLog().ToArray(), "");
      }
    }

    public bool ModemAutoDetect(string prtName = "")
    {
      return ((StateBaseGsmModem)this.CurrentState).AutodetectSerialPort(prtName);
    }

    public void ModemAutoDetecStopt()
    {
      ((StateBaseGsmModem)this.CurrentState).AutoDetctionStop();
    }

    /// <summary>
    /// Only the stored config is replaced; the current state, an open port and the detector are not
    /// touched.
    /// </summary>
    public override void SetConfig(ConfigDriverBase newconfig)
    {
      this.Config = newconfig;
    }
  }
}
