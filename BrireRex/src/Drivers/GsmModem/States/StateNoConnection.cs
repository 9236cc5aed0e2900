/*
 * Holds the GSM modem driver while no modem connection is up. The constructor reports the driver
 * unavailable and, when the configuration is enabled, subscribes to the base class's
 * ReconnectionRequired event and enables reconnection, so a raised event calls Connect. Connect
 * and AutodetectSerialPort each install a new state and then run the work on that new object.
 * ChangeState first turns reconnection off so this object cannot start another connect. Disconnect
 * and SendAt only log, since there is no connection to act on.
 */
using System;
using System.Collections.Generic;
using VeltaBex.Message.SMS;
using GarmeNia;
using GarmeNia.Util;
using BrireRex.Drivers.Common;
using BrireRex.Log;
using BrireRex.SmsProtocols.Gsm.Pdus;
using BrireRex.SmsProtocols.Gsm.Pdus.Types;


namespace BrireRex.Drivers.GsmModem.States
{
    internal class StateNoConnection : StateBaseGsmModem
    {
        public StateNoConnection(DriverGsmModem gsmDriver)
            : base(gsmDriver)
        {
            gsmDriver.RaiseDriverAvailabilityChanged(false);
            stateString = StateNotConnected;
            // Called with the configured Enabled flag, so a disabled driver stays in this state
            // with reconnection off.
            ConfigReconnection(CurrentConfig.Enabled);
        }

        protected override void ConfigReconnection(bool enable)
        {
            // The choice rests on CurrentConfig.Enabled; the constructor passes that same value as
            // the argument.
            if (CurrentConfig.Enabled)
            {
                // Removing before adding keeps a repeated call from subscribing the handler twice,
                // which would run Connect twice per event.
                ReconnectionRequired -= StateNoConnection_ReconnectionRequired;
                ReconnectionRequired += StateNoConnection_ReconnectionRequired;
                EnableReconnect();
            }
            else
            {
                ReconnectionRequired -= StateNoConnection_ReconnectionRequired;
                DisableReconnect();
            }
        }

        void StateNoConnection_ReconnectionRequired(object sender, EventArgs e)
        {
            Connect();
        }

        internal override void Connect()
        {
            // The connecting state becomes current before ConnectToGsm runs, so work during the
            // connect goes through that state, not this one.
            StateConnecting connectState = new StateConnecting(Driver);
            ChangeState(connectState);
            connectState.ConnectToGsm();
        }

        internal override void Disconnect()
        {

            // Nothing to close here; the call is only logged.
            ILogEx.LogWithCode(Logger, LogCodes.InfoGsmNoConnectionDisconnect);
        }

        internal override void SendAt(string command)
        {
            // AT commands need a connection, so the command is dropped and only an info line is
            // written.
            Logger.Info("You must Connect to a GSM modem");
        }

        internal override bool AutodetectSerialPort(string portName)
        {
            StateAutoDetecitonProgress stateAuto = new StateAutoDetecitonProgress(Driver);
            // Same order as Connect: switch state, then let the new state do the detection and
            // return its result.
            ChangeState(stateAuto);
            return stateAuto.AutodetectSerialPort(portName);
        }

        public override void TestMethod(object[] parameters)
        {
            // Runs the phone number encode and decode round trip on parameters[0].
            GeneralPhoneEndocingTest(parameters);
        }

        protected override void ChangeState(DriverStateBase newState)
        {
            // Reconnection is shut off first so a pending reconnection event cannot call Connect
            // on this state after the driver has moved on.
            ReconnectionRequired -= StateNoConnection_ReconnectionRequired;
            DisableReconnect();
            Driver.CurrentState = newState as StateBaseGsmModem;
            // Called only after the driver's current state has been replaced.
            UnWirefromEvents();
        }

        private void TestEnvelopeSaving()
        {
            DateTime testTime = DateTime.Now;
            for (int i = 0; i < 10; i++)
            {

                EnvelopeSMSText env = new EnvelopeSMSText();
                env.CreateTime = testTime - new TimeSpan(i, 0, 0, 0);
                env.ReceivedTime = testTime;
                env.Recipient = "+" + (36205204 + i).ToString();
                env.Originator = "+36200000000";
                env.MessageData = "Mentés üknagyapám " + i;


            }

        }

        private void TestSegmentUSerData(params object[] parameters)
        {
            EnvelopeSMSText env = (EnvelopeSMSText)parameters[0];
            GsmOutPduProvider segmenter = new GsmOutPduProvider(140);
            string scaString = CurrentConfig.IncludeSCAinPdu ? CurrentConfig.SmsServiceCenterAddress : "";
            var pduList = segmenter.GetEnvelopePdu(env, CurrentConfig.DeliveryReportRequired, scaString);
            foreach (SMSPdu sMSPdu in pduList)
            {
                Logger.Info(sMSPdu.ToString());
            }
        }


        private void EnvelopeEncodingTest(params object[] parameters)
        {
            EnvelopeSMSText env = (EnvelopeSMSText)parameters[0];
        }

        private void PDUparsingTest(params object[] parameters)
        {
            List<string> pdulist = (List<string>)parameters[0];
            foreach (string itempdu in pdulist)
            {
                SMSPdu sms = IncomingSmsPduProvider.DecodeIncoming(itempdu);

                if (sms is SmsPduDeliver)
                {
                    var deliver = sms as SmsPduDeliver;
                    Logger.Info(string.Format("SmsPduDeliver:  sca: {0}  originator: {1} senttime: {2} ud: {3}", deliver.SCA, deliver.OriginatorAddress, deliver.SentTime, deliver.UD));

                }
                else if (sms is SmsPduStatusReport)
                {
                    var status = sms as SmsPduStatusReport;
                    Logger.Info(string.Format("SmsPduStatusReport:  SentTime: {0}  senttime: {1} statusCode: {2}", status.SentTime, status.SentTime, status.StatusCode));
                }
                else
                {
                    Logger.Info("unknown Gsm Pdu.");
                }
            }

        }

        private void GeneralPhoneEndocingTest(params object[] parameters)
        {
            // parameters[0] must be a List<string> of phone numbers, otherwise the cast throws
            // InvalidCastException.
            var phoneNumbers = (List<string>)parameters[0];
            List<string> encodedAddresses = new List<string>();
            foreach (string item in phoneNumbers)
            {
                var encodedAddress = SMSPdu.EncodeGeneralAddress(item);
                encodedAddresses.Add(encodedAddress);
                // Every number is logged with its encoded form before any decoding starts.
                Logger.Info(string.Format("phoneNumber: {0}  encoded address field: {1} ", item, encodedAddress));
            }

            foreach (string item in encodedAddresses)
            {
                // Each encoded string is decoded from its start, so the position is reset for
                // every item.
                int position = 0;
                var phoneDecoded = SMSPdu.DecodeGeneralPhoneNumber(item, ref position);

                // An empty decoded result gets its own log line instead of a comparison.
                if (phoneDecoded.Length > 0)
                {
                    // The original number is found through the index of the encoded string;
                    // IndexOf returns the first match, so numbers with identical encodings are all
                    // compared against the first of them.
                    if (phoneNumbers[encodedAddresses.IndexOf(item)] == phoneDecoded)
                    {
                        Logger.Info(string.Format("ENcoded phoneNumber: {0} Decoded {1} OK", item, phoneDecoded));
                    }
                    else
                    {
                        Logger.Info(string.Format("ENcoded phoneNumber: {0} Decoded {1} FALSE", item, phoneDecoded));
                    }
                }
                else
                {
                    Logger.Info(string.Format("ENcoded phoneNumber: {0} valami szar", item));
                }

            }
        }

        private void SCAEndocingTest(params object[] parameters)
        {
            var phoneNumbers = (List<string>)parameters[0];
            List<string> encodedAddresses = new List<string>();
            int rightLen;
            foreach (string item in phoneNumbers)
            {
                var encodedAddress = SMSPdu.EncodeSCA(item, out rightLen);
                encodedAddresses.Add(encodedAddress);
                Logger.Info(string.Format("SCA: {0}  ENcoded SCA: {1}  SCA length: {2} ", item, encodedAddress, rightLen));
            }

            foreach (string item in encodedAddresses)
            {
                int position = 0;
                OzTypeOfAddress tpoa;
                string phoneDecoded;
                if (SMSPdu.DecodeSCA(item, ref position, out tpoa, out phoneDecoded))
                {
                    if (phoneNumbers[encodedAddresses.IndexOf(item)] == phoneDecoded)
                    {
                        Logger.Info(string.Format("ENcoded SCA: {0} Decoded {1} OK", item, phoneDecoded));
                    }
                    else
                    {
                        Logger.Info(string.Format("ENcoded SCA: {0} Decoded {1} FALSE", item, phoneDecoded));
                    }
                }
                else
                {
                    Logger.Info(string.Format("ENcoded SCA: {0} valami szar", item));
                }
            }
        }
    }



}
