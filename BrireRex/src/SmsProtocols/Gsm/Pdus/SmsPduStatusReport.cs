/*
 * Parses an SMS-STATUS-REPORT PDU, with the caller's nextIndex already past the SMSC field. The
 * fields come in order: first octet (only the more-messages bit is kept), message reference,
 * recipient address, the SMSC timestamp into the Sent properties, the discharge time into the
 * Received properties, then the status octet, which is mapped into four ranges.
 */
using System;
using BrireRex.SmsProtocols.Gsm.Pdus.Types;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    class SmsPduStatusReport : SMSPdu
    {

        /// <summary>
        /// More Message To Send.
        /// </summary>
        public bool MMS { get; set; }

        
        public string MessageReference { get; set; }

        /// <summary>
        /// To whom the status report is send
        /// </summary>
        public string RecipientAddress { get; set; }

        /// <summary>
        /// Status code for reason of status report
        /// </summary>
        public DeliveryReportStatusCode StatusCode { get; set; }

        #region Static  Methods

        

        /// <summary>
        /// Decode an PDU to Status Report
        /// </summary>
        public static SmsPduStatusReport Decode(string hexString, int nextIndex)
        {

            SmsPduStatusReport pduSR = new SmsPduStatusReport();
            pduSR.DecodePduTypeOctet(hexString.Substring(nextIndex, 2), ref nextIndex);
            // The reference is kept as decimal text, so octet 0x1A becomes "26".
            pduSR.MessageReference = DecodeMessageRefernce(hexString.Substring(nextIndex, 2), ref nextIndex);
            pduSR.RecipientAddress = DecodeGeneralPhoneNumber(hexString, ref nextIndex);

            TimeSpan t;
            DateTime dt;

            // The two timestamps are read back to back, so each advances the cursor seven octets.
            pduSR.DecodeDateTime(hexString, out t, out dt, ref nextIndex);
            pduSR.SentTimeZone = t;
            pduSR.SentTime = dt;

            pduSR.DecodeDateTime(hexString, out t, out dt, ref nextIndex);
            pduSR.ReceivedTimeZone = t;
            pduSR.ReceiveTime = dt;

            int status = StringHelper.GetIntFromHexString(hexString, ref nextIndex);

            // The mapping is 0x00–0x1F to Successfull, 0x20–0x3F to Unknown, 0x40–0x5F to Rejected
            // and anything higher to UnDeliverable. For example, 0x30 gives Unknown.
            if (status <= 0x1F)
                pduSR.StatusCode = DeliveryReportStatusCode.Successfull;
            else if (status <= 0x3F)
                pduSR.StatusCode = DeliveryReportStatusCode.Unknown;
            else if (status <= 0x5F)
                pduSR.StatusCode = DeliveryReportStatusCode.Rejected;
            else
                pduSR.StatusCode = DeliveryReportStatusCode.UnDeliverable;
          
            return pduSR;
        }
       
        #endregion

        

        void DecodePduTypeOctet(string pduType, ref int nextIndex)
        {

            int value = StringHelper.GetIntFromHexByte(pduType);

            // Only bit 2 of the first octet is kept. The other flags are read past without being
            // stored.
            this.MMS = (value & 0x04) > 0;

            nextIndex += 2;
        }

        public override string ToString(bool excludeSmscData)
        {
            return RawData;
        }
    }

    
}
