using System;
using System.Collections.Generic;
using System.Linq;
using BrireRex.SmsProtocols.Gsm.Pdus.Types;
using BrireRex.Utils;
using VeltaBex.Message.SMS;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    /// <summary>
    /// Entry point for hex PDUs read from the modem.
    /// </summary>
    public class IncomingSmsPduProvider
    {

        /// <summary>
        /// Decode Outgoing Status Result.
        /// </summary>
        public static SMSPdu DecodeOutgoing(string hexString)
        {

            if (!hexString.IsHexString())
                return null;

            return null;
        }



        /// <summary>
        /// Decode SMS PDU format from GSM to SMSPDU format. ( Incoming SMS )
        /// </summary>
        public static SMSPdu DecodeIncoming(string hexString)
        {
            // Returns null for non-hex input, for types other than deliver and status report, and
            // for any exception while decoding.
            try
            {
                if (!hexString.IsHexString())
                    return null;
                // A leading 000000FF is stripped before parsing.
                if (hexString.StartsWith("000000FF"))
                    hexString = hexString.Substring(8);
                
                int nextIndex = 0;
                int scaLength = 0;
                string sca = "";
                var top = OzTypeOfAddress.International;

                // Tries to read an SMSC field first. On failure nextIndex is past an empty SMSC
                // field, or 0 when there is none, and the PDU is parsed from there.
                bool scaNotNull = VerifyingSCAAvailability(hexString,out top, out sca, ref nextIndex);

                InSMSPduType inSmsType;

                if (scaNotNull)
                {

                    // The first octet is the SMSC length after itself, so the PDU type sits at
                    // (length + 1) * 2. A length of 7 gives index 16.
                    scaLength = StringHelper.GetIntFromHexByte(hexString.Substring(0, 2));

                    inSmsType = GetPDUType(hexString.Substring((scaLength + 1) * 2, 2));
                }

                else
                    inSmsType = GetPDUType(hexString.Substring(nextIndex, 2));



                switch (inSmsType)
                {
                    case InSMSPduType.SMSDeliver:
                        return SmsPduDeliver.Decode(hexString, sca,nextIndex);
                    case InSMSPduType.SMSStatusReport:
                        return SmsPduStatusReport.Decode(hexString, nextIndex);

                }
            }
            catch (Exception exp)
            {
                return null;
            }
            return null;
        }


       
        public static List<SMSPdu> CreateSubmitPdu(Envelope envForSend, bool deliveryRequired)
        {
            return null;            
            
        }



        /// <summary>
        /// On success nextIndex is just past the SMSC field. On failure it is set past an empty
        /// SMSC field (length octet 00), or reset to 0.
        /// </summary>
        static bool VerifyingSCAAvailability(string hexString,out OzTypeOfAddress top, out string centerAddress, ref int nextIndex)
        {
           

              
           
            if (SMSPdu.DecodeSCA(hexString, ref nextIndex, out top, out centerAddress))
            {

                return true;
            }

            nextIndex = hexString.StartsWith("00") ? 2 : 0;
            return false;
        }

        /// <summary>
        /// Only bits 1-0 of the first octet decide the type. 0x44 gives deliver and 0x06 gives
        /// status report.
        /// </summary>
        static InSMSPduType GetPDUType(string hexString)
        {
            int val = hexString.GetIntFromHexByte();

            val &= 0x03;
            switch (val)
            {
                case 0x00:
                    return InSMSPduType.SMSDeliver;

                case 0x01:
                    return InSMSPduType.SMSSubmitResponse;
                   
                case 0x02:
                    return InSMSPduType.SMSStatusReport;
                   
                default:
                    return InSMSPduType.Unknown;
                
            }
        }
    }
}
