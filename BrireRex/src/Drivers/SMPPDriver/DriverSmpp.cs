/*
 * Builds one SmppClient session, starts in a no-connection state, and lets callers change
 * configuration, decode hex PDUs for logging or debug sending, and pick the SMS originator.
 * SetConfig passes new settings to the base driver, then the current state, then the client
 * session. Both hex helpers decode the same way: StringHelper turns hex into bytes, then
 * SmppPdu.DecodePdu may return several PDUs from one string.
 */
using System;
using System.Collections.Generic;
using GarmeNia;
using PridaRa.Config;
using BrireRex.Drivers.Common;
using BrireRex.Drivers.SMPPDriver.States;
using BrireRex.Log;
using BrireRex.SmsProtocols.Smpp;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.Utils;

namespace BrireRex.Drivers.SMPPDriver
{
    public class DriverSmpp : Driverbase
    {
        internal SmppClient smppClientSession;

        public DriverSmpp(ConfigSmppDriver config) : base(config, "SmppDriver")
        {
            this.smppClientSession = new SmppClient(config, this.logger, this.OutEnvelopeRegistry);
            this.CurrentState = new StateNoConnection(this);
        }
		
		public void InvokCurrentTestMethod(params object[] parameters)
        {
            // parameters[0] must be a List<string> of hex strings; any other type makes the cast
            // throw before decoding starts.
            var ozSmppPduStrings = (List<string>)parameters[0];

            foreach (var oPduString in ozSmppPduStrings)
            {
                try
                {
                    var oPduBytes = BrireRex.Utils.StringHelper.GetBytesFromHexStringFast(oPduString); 

                    var pdus = SmppPdu.DecodePdu(oPduBytes);

                    foreach (var pdu in pdus)
                    {
                        this.logger.Info(pdu.ToString());
					}
                }
                catch (Exception)
                {
                    // A bad hex string or an undecodable PDU is logged with its text, and the loop
                    // moves on to the next string.
                    this.logger.LogWithCode(LogCodes.ErrorCannotDecodeSmppPdu, oPduString, "");
                }
            }
        }

        public override void SetConfig(ConfigDriverBase newconfig)
        {
            this.Config = newconfig;
            this.CurrentState.ModifyConfiguration(newconfig);
            // newconfig must be a ConfigSmppDriver; this cast runs after the base config and the
            // state have already been updated.
            this.smppClientSession.Config = (ConfigSmppDriver)newconfig;
        }

        public override void DebugSendPdu(string hexstring)
        {
            try
            {
                // Decode and send exceptions are swallowed, so a bad hex string sends nothing and
                // reports nothing.
                var pdus = SmppPdu.DecodePdu(StringHelper.GetBytesFromHexStringFast(hexstring));

                foreach (var pdu in pdus)
                {
                    this.smppClientSession.DebugSendPdu(pdu);
                }
            }
            catch (Exception)
            {
                //// Failed to parse pdu
            }
        }

        protected override string GetSmsSenderId(string messageSenderId)
        {
            // An empty or whitespace-only sender id, or a disabled
            // UseMsgSenderPhoneNumAsOriginator flag, falls back to the configured phone number.
            if (string.IsNullOrWhiteSpace(messageSenderId))
            {
                return this.Config.PhoneNumber;
            }

            if (!((ConfigSmppDriver)this.Config).UseMsgSenderPhoneNumAsOriginator)
            {
                return this.Config.PhoneNumber;
            }

            return messageSenderId;
        }
    }
}
