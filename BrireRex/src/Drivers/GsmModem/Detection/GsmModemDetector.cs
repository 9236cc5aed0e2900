/*
 * Probes serial ports for a GSM modem on a background task and reports the result through
 * AutodetectionCompleted. AutodetectModem either checks one named port or walks every port the
 * system lists, and calls AutoDetectOnPort on each. That method opens the port, tries flow-control
 * and baud-rate pairs until the modem answers an init command, queries identity details and the
 * SMS centre, and then requires PDU-mode support. Each step goes both to the logger and to a queue
 * that GetDetectionLog drains. StopAutoDetect cancels the shared token source, and
 * OnAutodetectionCompleted disconnects and publishes the result.
 */
using log4net;
using GarmeNia;
using GarmeNia.Util;
using PridaRa.Config;
using BrireRex.Drivers.GsmModem.Utils;
using BrireRex.Log;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BrireRex.Drivers.GsmModem.Detection
{
    internal class GsmModemDetector
    {
        
        private ILog logger;
        private SerialPortCommunicator portCommunicator;
        /// <summary>
        /// Baud rates tried in this order for each flow-control mode; the constructor sets them to
        /// 115200, then 9600.
        /// </summary>
        private int[] baudratesForTest;

        private object locker;
        /// <summary>
        /// Created anew by every AutodetectModem call. StopAutoDetect cancels it, and
        /// AutoDetectBaudRate reads its token directly, so both act on the latest run.
        /// </summary>
        private CancellationTokenSource tokenSource;


        public event EventHandler<GenericEventArgs<SerialPortSettings>> AutodetectionCompleted;

        /// <summary>
        /// Token of the current run, polled between steps by the task body, AutoDetectOnPort and
        /// DetectModemSpecification.
        /// </summary>
        private CancellationToken token;

        /// <summary>
        /// Messages gathered during a run. Each AutodetectModem call replaces it with an empty
        /// queue, and GetDetectionLog empties it.
        /// </summary>
        private ConcurrentQueue<string> detectionLog;
        internal string Owner;


        /// <summary>
        /// Sikeres detektálás esetén a detektált port beállítások, 
        /// </summary>
        public SerialPortSettings FoundedSettings { get; private set; }

        /// <summary>
        /// SMS centre address read through AT+CSCA?. It is set to null when a run starts and stays
        /// null unless that query gets a reply.
        /// </summary>
        public string FoundedSmsC { get; private set; }


        /// <summary>
        /// Only stores its dependencies; no port is touched until AutodetectModem is called.
        /// </summary>
        public GsmModemDetector(SerialPortCommunicator portCommunicator, ILog logger, string driverId)
        {
            baudratesForTest = new int[] { 115200, 9600 };

            locker = new object();
            
            this.portCommunicator = portCommunicator;
            detectionLog = new ConcurrentQueue<string>();
            this.logger = logger;

            Owner = driverId;

            FoundedSmsC = "";
        }

        /// <summary>
        /// Resets the results, the token and the log on the caller's thread, then does all probing
        /// on a task, so this call returns at once. Results arrive only through
        /// AutodetectionCompleted and FoundedSettings. A null or empty portname selects all-port
        /// mode.
        /// </summary>
        public void AutodetectModem(string portname)
        {
            FoundedSmsC = null;
            FoundedSettings = null;
            tokenSource = new CancellationTokenSource();
            token = tokenSource.Token;
            detectionLog = new ConcurrentQueue<string>();

            // Each path through this body raises AutodetectionCompleted exactly once: port
            // unavailable, cancelled, nothing found, or success in the shared block at the end.
            Task.Factory.StartNew(() =>
            {
                SerialPortSettings detectedSettigs = null;
                SerialPortSettings testedSettings = new SerialPortSettings();

                if (!string.IsNullOrEmpty(portname))
                {
                    AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoGsmAutodetectionStart, portname));
                    logger.LogWithCode(LogCodes.InfoGsmAutodetectionStart, portname);
                    // Checked against the names the system reports, so an unknown or unplugged
                    // port ends the run before any open attempt.
                    if (!PortIsAvailable(portname))
                    {
                        AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoSerialportNotExists, portname));
                        logger.LogWithCode(LogCodes.InfoSerialportNotExists, portname);
                        OnAutodetectionCompleted(null);
                        return;
                    }
                    testedSettings.PortName = portname;
                    detectedSettigs = this.AutoDetectOnPort(testedSettings);
              
                    // Cancellation is checked after the probe, so a stop during probing gives a
                    // null completion even if settings were found.
                    if (token.IsCancellationRequested)
                    {
         
                        OnAutodetectionCompleted(null);
                        return;
                    }

                    // A null result without cancellation means no tried pair got a reply or the
                    // capability check failed. On success, control falls through to the shared
                    // block below.
                    if (detectedSettigs == null)
                    {
                        AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoGsmAutodetectionFinishedNotFound, portname));
                        logger.LogWithCode(LogCodes.InfoGsmAutodetectionFinishedNotFound, portname);
                        OnAutodetectionCompleted(null);
                    }
                }
                else
                {
                    AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoGsmAutodetectionStartAllPort));
                    logger.LogWithCode(LogCodes.InfoGsmAutodetectionStartAllPort);
                    // Port names are read once, so ports that appear later in the run are not
                    // tried.
                    var availablePortNames = CheckAvailableSerialPorts();
                   
                    logger.LogWithCode(LogCodes.InfoAvailableSerialPorts, string.Join(", ", availablePortNames));

                    foreach (var p in availablePortNames)
                    {
                        // In all-port mode, cancellation is reported to subscribers as a
                        // completion with a null result. The same is true when no port answers.
                        if (token.IsCancellationRequested)
                        {
                            OnAutodetectionCompleted(null);
                            return;
                        }
                       
                        // The same settings object is reused for every port. The first Connect on
                        // a port therefore uses the flow control and baud rate left from the
                        // previous port, until AutoDetectBaudRate overwrites them.
                        testedSettings.PortName = p;

                        detectedSettigs = this.AutoDetectOnPort(testedSettings);
                        if (detectedSettigs != null)
                        {
                            // The first port that passes wins, and the remaining ports are not
                            // probed.
                            break;
                        }
                    }
                    if (detectedSettigs == null)
                    {
                        OnAutodetectionCompleted(null);
                    }
                }

                // Reached with a non-null value only on success, from either mode.
                if (detectedSettigs != null)
                {
                    AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoGsmAutodetectionSuccessfullyFinished));
                    logger.LogWithCode(LogCodes.InfoGsmAutodetectionSuccessfullyFinished);
                    OnAutodetectionCompleted(detectedSettigs);
                }


            }, token);

        }


        /// <summary>
        /// Only signals cancellation; the running task notices it at its next check. Calling this
        /// before any AutodetectModem does nothing.
        /// </summary>
        public void StopAutoDetect()
        {
            if (tokenSource != null)
            {
                tokenSource.Cancel();
                AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoGsmAutodetecitonStoppedByUser));
                logger.LogWithCode(LogCodes.InfoGsmAutodetecitonStoppedByUser);
            }
        }

        /// <summary>
        /// Returns settings only when the port opens, some flow-control and baud-rate pair draws a
        /// reply, and PDU mode is confirmed. The identity queries in between only log and set
        /// FoundedSmsC. The returned object is the same instance passed in, with FlowControl and
        /// BaudRate set.
        /// </summary>
        private SerialPortSettings AutoDetectOnPort(SerialPortSettings testSettings)
        {
            AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoDeterminatingPortConnectivity));
            logger.LogWithCode(LogCodes.InfoDeterminatingPortConnectivity);
            AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoOpenSerialPort,testSettings.PortName));
            logger.LogWithCode(LogCodes.InfoOpenSerialPort, testSettings.PortName);

            // A failed first open skips all speed tests for this port.
            if (this.portCommunicator.Connect(testSettings))
            {
                AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoOpenSucceeded));
                logger.LogWithCode(LogCodes.InfoOpenSucceeded);
                AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoDeterminatingPortSpeed));
                logger.LogWithCode(LogCodes.InfoDeterminatingPortSpeed);
                var settingsOnPort = AutoDetectBaudRate(testSettings);
                if (settingsOnPort != null)
                {
                    DetectModemSpecification();
                    if (token.IsCancellationRequested)
                    {       
                        return null;
                    }

                    // Reached only when a speed was found; a modem that answers but lacks PDU mode
                    // counts as not found.
                    if (!DetectCapibilities())
                    {
             
                        return null;
                    }
                }
                return settingsOnPort;
                
            }
            else
            {
                AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoPortOpeningFailed));
                logger.LogWithCode(LogCodes.InfoPortOpeningFailed);
           
                return null;
            }
        }


        /// <summary>
        /// Tries up to 8 combinations with flow control as the outer loop: RequestToSend at 115200,
        /// RequestToSend at 9600, then None at 115200, and so on. It mutates and returns
        /// testSettings at the first pair whose default init command gets a successful reply. It
        /// returns null on cancellation or when every pair fails.
        /// </summary>
        private SerialPortSettings AutoDetectBaudRate(SerialPortSettings testSettings)
        {
          
            var cancelationToken = tokenSource.Token;
            var flowControls = new System.Collections.Generic.List<System.IO.Ports.Handshake> { System.IO.Ports.Handshake.RequestToSend, System.IO.Ports.Handshake.None, 
                                                                                                 System.IO.Ports.Handshake.XOnXOff,
                                                                                                 System.IO.Ports.Handshake.RequestToSendXOnXOff
            };

            foreach (System.IO.Ports.Handshake hs in flowControls)
            {
                testSettings.FlowControl = hs;
                foreach (int baudrate in this.baudratesForTest)
                {
                    if (cancelationToken.IsCancellationRequested)
                    {
                        return null;
                    }

                    AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoCheckingSpeedWithflowControl,baudrate,hs));
                    logger.LogWithCode(LogCodes.InfoCheckingSpeedWithflowControl,baudrate,hs);
               
                    testSettings.BaudRate = baudrate;
                    // Reconnects so the new baud rate and handshake take effect before the init
                    // command is sent.
                    this.portCommunicator.Connect(testSettings);
                    GsmModemResponse response;
                    var modemSettigns = ATCommandFactory.CreateDefaultInitCommand();
                    if (this.portCommunicator.SendAT(modemSettigns, out response))
                    {
                        AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoPortSpeedCheckingSuccess, testSettings.BaudRate, testSettings.FlowControl));
                        logger.LogWithCode(LogCodes.InfoPortSpeedCheckingSuccess, testSettings.BaudRate, testSettings.FlowControl);
                        return testSettings;
                    }
                    else
                    {
                        AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoNoresponseFromModem));
                        logger.LogWithCode(LogCodes.InfoNoresponseFromModem);
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Sends AT+GMI, AT+CGMM and ATI for manufacturer, model and revision, then AT+CSCA? for
        /// the SMS centre. A query that fails is skipped without stopping the later ones.
        /// Cancellation is checked between commands, so a stop can leave FoundedSmsC null.
        /// </summary>
        private void DetectModemSpecification()
        {
      

            AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoDetectingHardwareModel));
            logger.LogWithCode(LogCodes.InfoDetectingHardwareModel);
        
            GsmModemResponse response;
            var askManifacturerCommand = ATCommandFactory.CreateSimpleAT("AT+GMI");
            if (this.portCommunicator.SendAT(askManifacturerCommand, out response))
            {
                AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoManufacturer, GsmModemMsgParser.ParseGMI(response.ResponseData)));
                logger.LogWithCode(LogCodes.InfoManufacturer, GsmModemMsgParser.ParseGMI(response.ResponseData));
            }

            if (token.IsCancellationRequested)
            {
                return;
            }
            
            var askModelNameCommand = ATCommandFactory.CreateSimpleAT("AT+CGMM");
            if (this.portCommunicator.SendAT(askModelNameCommand, out response))
            {
                AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoModel, GsmModemMsgParser.ParseCGMM(response.ResponseData)));
                logger.LogWithCode(LogCodes.InfoModel, GsmModemMsgParser.ParseCGMM(response.ResponseData));
            }

            if (token.IsCancellationRequested)
            {
                return;
            }

            var askReviosonATI = ATCommandFactory.CreateSimpleAT("ATI");
            if (this.portCommunicator.SendAT(askReviosonATI, out response))
            {
                AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoRevision, GsmModemMsgParser.ParseATI(response.ResponseData)));
                logger.LogWithCode(LogCodes.InfoRevision, GsmModemMsgParser.ParseATI(response.ResponseData));
            }


            AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoDetectingSMSC));
            logger.LogWithCode(LogCodes.InfoDetectingSMSC);

            if (token.IsCancellationRequested)
            {
                return;
            }

            var askSmsCenterCommand = ATCommandFactory.CreateSimpleAT("AT+CSCA?");
            if (this.portCommunicator.SendAT(askSmsCenterCommand, out response))
            {
                // The only place FoundedSmsC gets a value during a run.
                FoundedSmsC = GsmModemMsgParser.ParseCSCA(response.ResponseData);
                AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoSmsCenterOnSim, FoundedSmsC));
                logger.LogWithCode(LogCodes.InfoSmsCenterOnSim, FoundedSmsC);
            }
        }

        /// <summary>
        /// AT+CMGF=? asks which message formats the modem accepts, and mode 0 is PDU in the GSM AT
        /// command set. Returns true only if the parsed list contains "0". No reply, or a list
        /// without it, gives false.
        /// </summary>
        private bool DetectCapibilities()
        {
            AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoDetectingCapabilities));
            logger.LogWithCode(LogCodes.InfoDetectingCapabilities);

            GsmModemResponse response;
            var askSmsSupportingModesCommand = ATCommandFactory.CreateSimpleAT("AT+CMGF=?");
            if (this.portCommunicator.SendAT(askSmsSupportingModesCommand, out response))
            {
                if (GsmModemMsgParser.ParsePDUMode(response.ResponseData).Contains("0"))
                {
                    AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoModemSupportPduMode));
                    logger.LogWithCode(LogCodes.InfoModemSupportPduMode);
                    return true;
                }
                else
                {
                    AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoModemNotSupportingPduMode));
                    logger.LogWithCode(LogCodes.InfoModemNotSupportingPduMode);
                }
            }
            else
            {
                AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoModemPduModeDeterminationFailed));
                logger.LogWithCode(LogCodes.InfoModemPduModeDeterminationFailed);
            }

            return false;
        }

        /// <summary>
        /// Null or empty gives false. Otherwise the name must exactly match, case included, a name
        /// the system reports.
        /// </summary>
        public bool PortIsAvailable(string portName)
        {
            if (string.IsNullOrEmpty(portName))
            {
                return false;
            }
            return System.IO.Ports.SerialPort.GetPortNames().Contains(portName);
        }

        public static System.Collections.Generic.List<string> CheckAvailableSerialPorts()
        {
            return new System.Collections.Generic.List<string>(System.IO.Ports.SerialPort.GetPortNames());
        }

        /// <summary>
        /// Disconnects before publishing, so handlers run with the port closed. FoundedSettings
        /// keeps the original object, while handlers get a new SerialPortSettings built from it, or
        /// an args item of null on failure. The handler is read into a local, so an unsubscribe
        /// between the check and the call cannot cause a null invocation.
        /// </summary>
        private void OnAutodetectionCompleted(SerialPortSettings result)
        {
            portCommunicator.Disconnect();
            FoundedSettings = result;
            var eventHandler = AutodetectionCompleted;
            if (eventHandler != null)
            {
                eventHandler(this, result!= null ? 
                    new GenericEventArgs<SerialPortSettings>(new SerialPortSettings(result)) : new GenericEventArgs<SerialPortSettings>(null));
            }
        }



        public void AddToDetectionLog(string message)
        {
            detectionLog.Enqueue(message);
        }

        /// <summary>
        /// Drains at most as many messages as the queue held when the call began, so messages added
        /// meanwhile wait for the next call. A second call right after returns an empty list.
        /// </summary>
        public System.Collections.Generic.List<string> GetDetectionLog()
        {
            var result = new System.Collections.Generic.List<string>();
            string tmo;
            var lg = this.detectionLog.Count;
            for (int i = 0; i < lg; i++)
            {
                try
                {
                    // TryDequeue can fail if another reader emptied the queue first; such slots
                    // are skipped.
                    if (this.detectionLog.TryDequeue(out tmo))
                    {
                        result.Add(tmo);
                    }
                }
                catch
                {
                }
            }
            return result;

        }
    }
}
