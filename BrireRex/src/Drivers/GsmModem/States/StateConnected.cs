/*
 * Runs the GSM modem driver while a modem connection is up. The constructor reports the driver
 * available, hooks the memory reader and starts a three-second timer whose ticks read stored
 * messages from the modem. A flag guarded by a lock keeps a tick from starting a read while an
 * earlier one is marked as running. Outgoing envelopes go out as one text-mode command or as a
 * series of PDU commands, as configured, and each accepted submit is recorded in the driver's
 * delivery report registry under a key built by GetCallBackId. Disconnect and ChangeState stop the
 * timer, unhook the reader and hand the driver to StateNoConnection, telling the notification
 * manager the line is down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using log4net;
using log4net.Repository;
using VeltaBex.Message.SMS;
using VeltaBex.MessageQueue;
using GarmeNia;
using BrireRex.Drivers.Common;
using BrireRex.Drivers.GsmModem.Utils;
using BrireRex.SmsProtocols.Gsm.Pdus;
using GarmeNia.Util;
using BrireRex.Log;


namespace BrireRex.Drivers.GsmModem.States
{
    internal class StateConnected : StateBaseGsmModem
    {
        private Timer pollTimer;
        private object locker;
        /// <summary>
        /// True from the start of a read until its finally block, and touched only while holding
        /// locker, because System.Timers.Timer raises Elapsed on thread-pool threads and ticks can
        /// overlap.
        /// </summary>
        private bool smsreadingInProgress;
        private GsmOutPduProvider pduProvider = new GsmOutPduProvider(140);
        private GsmModemMemoryReader msgReader;


        /// <summary>
        /// The driver's registry; both submit paths add envelopes and callback ids to it.
        /// </summary>
        private IDeliveryReportRegistry outenvRegister;

        public StateConnected(DriverGsmModem gsmDriver)
            : base(gsmDriver)
        {
            ILogEx.LogWithCode(Logger, LogCodes.DebugDriverChangeState, "GSM", "StateConnected");
            // Entering this state is what reports the driver as available; StateNoConnection
            // reports the opposite in its constructor.
            gsmDriver.RaiseDriverAvailabilityChanged(true);
            stateString = DriverStateBase.StateConnected;
            locker = new object();
            msgReader = new GsmModemMemoryReader(gsmDriver);
            // ChangeState removes this handler again, so a later state does not keep receiving
            // envelopes through this object.
            msgReader.EnvelopeReceived += msgReader_EnvelopeReceived;
            outenvRegister = Driver.OutEnvelopeRegistry;

            // The interval is in milliseconds, so the modem is polled every three seconds;
            // AutoReset defaults to true, so ticks keep coming until Disconnect stops the timer.
            pollTimer = new Timer(3000);
            pollTimer.Elapsed += pollTimer_Elapsed;
            pollTimer.Start();


            // The notification manager is optional; without it the line state change is not
            // reported.
            if (Driver.NotificationManager != null)
            {
                Driver.NotificationManager.OutsideLineStateChanged(true, Driver.DriverName);
            }
        }


        /// <summary>
        /// Handles a send request. A failed send is pushed back as DriverSendingFailed. Otherwise the
        /// status includes DriverSentWaitForDelivery only when delivery reports are required, and
        /// is just DriverSentSuccessfully when they are not.
        /// </summary>
        private void envelopeManager_EvelopeSendRequired(object sender, PridaRa.EnvelopeEventArgs e)
        {
            bool sent;
            if (CurrentConfig.NoPduMode)
            {
                sent = SubmitMSGinTextMode(e.Envelope);
            }
            else
            {
                sent = SubmitInPduMode(e.Envelope);
            }

            MessagePacket evtArg = new MessagePacket(e.Envelope, !sent ? SmsProcessingStatus.DriverSendingFailed : CurrentConfig.DeliveryReportRequired ? SmsProcessingStatus.DriverSentSuccessfully | SmsProcessingStatus.DriverSentWaitForDelivery : SmsProcessingStatus.DriverSentSuccessfully);

            Driver.OnUpdateEnvelopeStatusRequired(evtArg.Envelope.MessageId, evtArg.Envelope.ExtensionCreatedby, evtArg.Status);
        }

        void msgReader_EnvelopeReceived(object sender, GenericEventArgs<Envelope> e)
        {
            // Received envelopes can arrive with a null or empty recipient; the modem's configured
            // phone number is filled in before the driver raises the received event.
            if (string.IsNullOrEmpty(e.Item.Recipient))
            {
                e.Item.Recipient = CurrentConfig.PhoneNumber;
            }
            Driver.RaiseSmsMessageReceived(e.Item);
        }

        void pollTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Only the check is locked, and ReadMessageFromModem sets the flag itself; a tick that
            // finds a read marked as running is dropped, not queued.
            lock (locker)
            {
                if (smsreadingInProgress)
                {
                    return;
                }
            }
            ReadMessageFromModem();
        }


        #region IState INTERFACE IMPLEMENTATION
        internal override bool AutodetectSerialPort(string portName = "")
        {
            ModemDetector.AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoGsmAlreadyDetectModem, CurrentConfig.PortSettings.PortName));
            ILogEx.LogWithCode(Logger, LogCodes.InfoGsmAlreadyDetectModem, CurrentConfig.PortSettings.PortName);
            // The driver is switched to the autodetection state first, and the base implementation
            // then runs on this object.
            Driver.CurrentState = new StateAutoDetecitonProgress(Driver);
            return base.AutodetectSerialPort(portName);
        }

        internal override bool IsOnline()
        {
            return true;
        }

        internal override void Disconnect()
        {
            ILogEx.LogWithCode(Logger, LogCodes.InfoInfoGsmConnectedDisconnect, CurrentConfig.PortSettings.PortName);
            // The timer is stopped and unhooked before the port is closed, so no new tick starts a
            // read against a disconnected modem.
            if (pollTimer != null)
            {
                pollTimer.Stop();
                pollTimer.Elapsed -= pollTimer_Elapsed;
                pollTimer.Dispose();
            }

            // Whether or not Communicator.Disconnect reports success, the driver ends in
            // StateNoConnection; on the failure path any exception from the state change is caught
            // and dropped.
            if (Communicator.Disconnect())
            {
                ChangeState(new StateNoConnection(Driver));
            }
            else
            {
                try
                {
                    ChangeState(new StateNoConnection(Driver));
                }
                catch (Exception ex)
                {
                }
            }

        }

        internal override void SendAt(string command)
        {
            GsmModemResponse response;
            // The literal "sub" sends the command built by CreateCommandEndAT; any other text is
            // wrapped as a plain AT command.
            if (command == "sub")
            {
                Communicator.SendAT(ATCommandFactory.CreateCommandEndAT(), out response);
            }
            else
            {
                Communicator.SendAT(ATCommandFactory.CreateSimpleAT(command), out response);
            }

            // Only non-empty response text is logged.
            if (string.IsNullOrEmpty(response.ResponseData) == false)
            {
                LOG(response.ResponseData);
            }
        }

        internal override MessagePacket SubmitMsg(MessagePacket e)
        {
            bool sent;
            if (CurrentConfig.NoPduMode)
            {
                sent = SubmitMSGinTextMode(e.Envelope);
            }
            else
            {
                sent = SubmitInPduMode(e.Envelope);
            }

            // Same status rule as the send-request handler, but the packet is both reported to the
            // driver and returned to the caller.
            MessagePacket evtArg = new MessagePacket(e.Envelope, !sent ? SmsProcessingStatus.DriverSendingFailed : CurrentConfig.DeliveryReportRequired ? SmsProcessingStatus.DriverSentSuccessfully | SmsProcessingStatus.DriverSentWaitForDelivery : SmsProcessingStatus.DriverSentSuccessfully);

            Driver.OnUpdateEnvelopeStatusRequired(evtArg.Envelope.MessageId, evtArg.Envelope.ExtensionCreatedby, evtArg.Status);

            return evtArg;
        }


        #endregion

        protected override void ChangeState(DriverStateBase newState)
        {
            msgReader.EnvelopeReceived -= msgReader_EnvelopeReceived;
            Driver.CurrentState = newState as StateBaseGsmModem;
            // Only a move to StateNoConnection reports the line as down; a move to autodetection
            // leaves the notification manager untouched.
            if (Driver.NotificationManager != null && newState is StateNoConnection)
            {
                Driver.NotificationManager.OutsideLineStateChanged(false, Driver.DriverName);
            }

        }

        private bool SubmitMSGinTextMode(Envelope env)
        {
            // Text over 160 characters is only logged; the message is still sent as it is.
            if (env.MessageData.Length > 160)
            {
                ILogEx.LogWithCode(Logger, LogCodes.InfoGsmModemTextModeLonger160);
            }
            GsmModemResponse response;
            var commnad = ATCommandFactory.CreateSendMsgTextAT(CurrentConfig.SendMethod, env.Recipient, env.MessageData);
            if (Communicator.SendAT(commnad, out response))
            {
                if (response.RespResult == GsmModemRespResult.Ok)
                {

                    // A null result means the modem reply lacked the "+<send method>: " part that
                    // GetCallBackId looks for.
                    string callbackId = GetCallBackId(CurrentConfig.SendMethod, env.Recipient, response.ResponseData);
                    if (string.IsNullOrEmpty(callbackId) == false)
                    {
                        // Text mode sends the whole message in one command, so the registry item
                        // expects exactly one reference id.
                        DeliveryReportRegistryItem registryItem = new DeliveryReportRegistryItem(env, 1);
                        // When AddEnvelope returns false nothing is registered for this envelope,
                        // yet the send still counts as successful.
                        if (outenvRegister.AddEnvelope(env.MessageId, registryItem))
                        {
                            if (CurrentConfig.DeliveryReportRequired)
                            {
                                outenvRegister.RegisterForDeliveryPending(callbackId, registryItem);
                            }
                            registryItem.AddReferenceId(callbackId);
                            if (registryItem.SubmitIsCompleted())
                            {
                                outenvRegister.GetOutEnvelope(env.MessageId, out registryItem);
                            }
                        }
                    }
                    else
                    {
                        ILogEx.LogWithCode(Logger, LogCodes.ErrorGsmModemCannotDecodeSubmitCallbackValue);
                    }
                    // An Ok reply returns true even when no callback id could be decoded; false
                    // comes only from a failed SendAT or a result other than Ok.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each PDU part goes out as its own AT command. Every exception is caught and logged, so
        /// one failed part aborts the remaining parts. False tells the caller the send failed, also
        /// when any part was not answered with OK.
        /// </summary>
        private bool SubmitInPduMode(Envelope env)
        {
            int acceptedParts = 0;
            try
            {

                GsmModemResponse response;
                // The service center address goes into the PDUs only when configured; otherwise an
                // empty string is passed.
                string scaString = CurrentConfig.IncludeSCAinPdu ? CurrentConfig.SmsServiceCenterAddress : "";
                List<SMSPdu> pduList = pduProvider.GetEnvelopePdu(env, CurrentConfig.DeliveryReportRequired, scaString);
                DeliveryReportRegistryItem registryItem = null;
                foreach (SMSPdu sMSPdu in pduList)
                {
                    // One AT command per part, each carrying that part's own data length and text
                    // form.
                    ATCommandHelper atCommand = ATCommandFactory.CreateSendMsgPduAT(CurrentConfig.SendMethod, sMSPdu.PduDataLength, sMSPdu.ToString());
                    if (Communicator.SendAT(atCommand, out response))
                    {
                        switch (response.RespResult)
                        {
                            // Error, Line and TimeOut results leave acceptedParts unchanged, which
                            // makes the final count check fail.
                            case GsmModemRespResult.Error:
                                break;
                            case GsmModemRespResult.Line:
                                break;
                            case GsmModemRespResult.TimeOut:
                                break;
                            case GsmModemRespResult.Ok:
                                // The part counts as accepted as soon as the result is Ok, before
                                // the callback id is checked.
                                acceptedParts++;
                                //envelope successsfuly subiited to gsm modem
                                if (registryItem == null)
                                {
                                    // The item is created at the first accepted part and sized to
                                    // the full part count, so later parts of the envelope add
                                    // their ids to the same item; if AddEnvelope refuses it,
                                    // continue skips the id handling for this part and the next
                                    // accepted part tries to add the envelope again.
                                    registryItem = new DeliveryReportRegistryItem(env, pduList.Count);

                                    //add env to outenvRegister!
                                    if (outenvRegister.AddEnvelope(env.MessageId, registryItem) == false)
                                    { registryItem = null; continue; }
                                }


                                string callbackId = GetCallBackId(CurrentConfig.SendMethod, env.Recipient, response.ResponseData);
                                if (string.IsNullOrEmpty(callbackId) == false)
                                {

                                    if (CurrentConfig.DeliveryReportRequired)
                                    {
                                        // Registered for pending delivery only when delivery
                                        // reports are required; the reference id is recorded on
                                        // the item either way.
                                        outenvRegister.RegisterForDeliveryPending(callbackId, registryItem);
                                    }
                                    if (registryItem.TotalPartCount > 1)
                                    {
                                        // The part number is logged only for multipart envelopes.
                                        ILogEx.LogWithCode(Logger, LogCodes.InfoDriverEnelopePartSent, registryItem.GetPartnum(), env.MessageId);
                                    }


                                    //envelope által adott submitindító sorszám eltárolása az 
                                    registryItem.AddReferenceId(callbackId);
                                    // When SubmitIsCompleted reports the item complete,
                                    // GetOutEnvelope is called with the message id and its out
                                    // value replaces registryItem.
                                    if (registryItem.SubmitIsCompleted())
                                    {
                                        outenvRegister.GetOutEnvelope(env.MessageId, out registryItem);
                                    }
                                }
                                else
                                {

                                    ILogEx.LogWithCode(Logger, LogCodes.ErrorGsmModemCannotDecodeSubmitCallbackValue);
                                }

                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {

                        // A part with no response is logged, is not counted, and the loop goes on
                        // to the next part.
                        ILogEx.LogWithCode(Logger, LogCodes.ErrorGsmModemNoResponseWhileSendingEnv);

                    }
                }

                // Example: three parts answered Ok, Error, Ok give 2 against 3, so false is
                // returned and the caller marks DriverSendingFailed although two parts reached the
                // modem; an empty part list gives 0 against 0 and returns true.
                return acceptedParts == pduList.Count;
            }
            catch (Exception ex)
            {

                // Only the log code is written; the exception detail is not passed on.
                ILogEx.LogWithCode(Logger, LogCodes.ErrorGsmSendingFailed);
                return false;
            }

        }

        /// <summary>
        /// The key is the reply text following "+&lt;sendMethod&gt;: ", cut at the first
        /// Communicator.NewLine and trimmed of spaces, prefixed by GSMString.GetPhoneNumLast6Digits
        /// of the recipient and a colon. GsmEnvelopeFactory builds a delivery report's CallbackId
        /// in the same form from the report's recipient and message reference. Returns null when
        /// the prefix is absent.
        /// </summary>
        public string GetCallBackId(string sendMethod, string recipient, string resp)
        {


            int psotion = resp.IndexOf("+"+sendMethod+": ");

            if (psotion > -1)
            {
                 resp = GSMString.GetFront(resp, psotion + 6);
                    // Without a NewLine in the remainder, the whole remainder is used.
                    psotion = resp.IndexOf(Communicator.NewLine);
                    if (psotion > -1)
                    {
                        resp = resp.Substring(0, psotion).Trim(' ');
                    }

                    return GSMString.GetPhoneNumLast6Digits(recipient)+":"+resp;

            }

            return null;
        }

        public override void TestMethod(object[] parameters)
        {
            // parameters[0] must be an EnvelopeSMSText, otherwise the cast throws
            // InvalidCastException; after the PDU send a read runs unless one is marked as
            // running.
            SubmitInPduMode((EnvelopeSMSText)parameters[0]);
            lock (locker)
            {
                if (smsreadingInProgress)
                {
                    return;
                }
            }
            ReadMessageFromModem();

        }



        private void ReadMessageFromModem()
        {
            try
            {
                // Set under the lock so a timer tick checking the flag sees this read.
                lock (locker)
                {
                    {
                        smsreadingInProgress = true;
                    }
                }
                msgReader.ReadMessage();
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the exception does not reach the
                // timer.
                ILogEx.LogWithCode(Logger, LogCodes.ErrorGsmMessageReadingFailed, ex.Message);
            }
            finally
            {
                // Cleared in finally so a failed read does not block every later tick.
                lock (locker)
                {

                    smsreadingInProgress = false;

                }
            }
        }
    }
}
