/*
 * Driver state while the GSM modem detector searches the serial ports. The constructor subscribes
 * to the detector's completion event, and either completion or a stop request moves the driver to
 * StateNoConnection. On completion, any port settings and service-center address found are copied
 * into the current configuration. Connect and Disconnect only log warnings in this state.
 */
using System;
using PridaRa.Config;
using BrireRex.Drivers.Common;
using BrireRex.Drivers.GsmModem.Detection;
using BrireRex.Log;
using GarmeNia;
using GarmeNia.Util;


namespace BrireRex.Drivers.GsmModem.States {
  internal class StateAutoDetecitonProgress : StateBaseGsmModem {


    public StateAutoDetecitonProgress(DriverGsmModem gsmDriver)
      : base(gsmDriver) {
      ILogEx.LogWithCode(Logger, LogCodes.DebugDriverChangeState, "GSM", "StateAutoDetecitonProgress");
      stateString = DriverStateBase.StateConnecting;
      ModemDetector.AutodetectionCompleted += new EventHandler<GenericEventArgs<PridaRa.Config.SerialPortSettings>>(ModemDetector_AutodetectionCompleted);
    }


    private void ModemDetector_AutodetectionCompleted(object sender, GenericEventArgs<PridaRa.Config.SerialPortSettings> e) {
      if ((e.Item != null) && (e.Item != null)) {
        CurrentConfig.PortSettings = e.Item;
        GsmModemDetector dertector = (GsmModemDetector)sender;
        if (!string.IsNullOrEmpty(dertector.FoundedSmsC))
          CurrentConfig.SmsServiceCenterAddress = dertector.FoundedSmsC;
      }
      ChangeState(new StateNoConnection(Driver));
    }

    internal override void Connect() {
      ILogEx.LogWithCode(Logger, LogCodes.WarnGsmConnectWhileAutodetect);
    }

    internal override void Disconnect() {
      ILogEx.LogWithCode(Logger, LogCodes.WarnGsmDisconnectWhileAutodetect);
    }

    /// <summary>
    /// Stops any search that is running before starting one on the given port.
    /// </summary>
    internal override bool AutodetectSerialPort(string portName) {
      ModemDetector.StopAutoDetect();
      ModemDetector.AutodetectModem(portName);
      return true;
    }

    internal override void AutoDetctionStop() {
      ModemDetector.StopAutoDetect();
      ChangeState(new StateNoConnection(Driver));
    }

    protected override void ChangeState(DriverStateBase newState) {
      Driver.CurrentState = newState as StateBaseGsmModem;
      // A new delegate for the same method and instance removes the one added in the constructor,
      // so later completion events no longer reach this replaced state.
      ModemDetector.AutodetectionCompleted -= new EventHandler<GenericEventArgs<SerialPortSettings>>(ModemDetector_AutodetectionCompleted);
      UnWirefromEvents();
    }
  }
}
