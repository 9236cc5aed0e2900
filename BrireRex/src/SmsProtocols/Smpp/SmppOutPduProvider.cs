/*
 * Turns an envelope's text into submit_sm or deliver_sm PDUs, one for each text segment. Both
 * methods pick the SMS charset from the message text, split that text into segments and map the
 * charset to an SMPP data coding. When there is more than one segment, each PDU is tagged with a
 * shared random reference, its 1-based index and the segment count. Submit PDUs carry this
 * concatenation data either in SAR TLVs or in a user data header, and they also get the configured
 * optional parameters; deliver PDUs always use a user data header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaBex.Message;
using VeltaBex.Message.SMS;
using BrireRex.SmsProtocols.Gsm.Pdus;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.Drivers.Common;
using BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters;

namespace BrireRex.SmsProtocols.Smpp
{
    internal class SmppOutPduProvider
    {
        private int maxUDbyte;
        public SmppOutPduProvider(int maxUDinBytes)
        {
            this.maxUDbyte = maxUDinBytes;
        }
        public List<SubmitSm> CreatePdusforEnvelope(Envelope envelope, bool useUDHinTlv, bool useTlvinsteadUDField, OptionalParamCollection ConfigedOptionalParameters)
        {
            List<SubmitSm> submitsmList = new List<SubmitSm>();

            // Filled by DecideDataCoding, and this out value, not MessageData itself, is what
            // GetSegmentedUserText splits.
            string chosedEncodName = "";
            SmsCharsetEncoding shortMsgEncoding = BrireRex.Drivers.Common.DataCodingHandler.DecideDataCoding(envelope.MessageData, out chosedEncodName);
            var shorMessages = BrireRex.Drivers.Common.DataCodingHandler.GetSegmentedUserText(chosedEncodName, shortMsgEncoding);
            // Random.Next(255) yields 0 to 254, and this one value is shared by every segment of
            // the message so the receiver can join them back together.
            int smsId = new Random().Next(255);
            DataCoding dataCoding;
            // Only GSM 7-bit and UCS2 are mapped; any other charset throws NotImplementedException
            // before any PDU is built.
            switch (shortMsgEncoding)
            {
                case SmsCharsetEncoding.GSM7Bit:
                    dataCoding = DataCoding.SMSCDefault;
                    break;
                case SmsCharsetEncoding.UCS2:
                    dataCoding = DataCoding.UCS2;
                    break;
                default:
                    throw new NotImplementedException();
            }
            for (int i = 0; i < shorMessages.Count; i++)
            {
                SubmitSm sm = new SubmitSm();
                sm.DataCoding = dataCoding;
                sm.SourceAddress = new GeneralAddress(envelope.Originator);
                sm.DstAddress = new GeneralAddress(envelope.Recipient);
                // Every submitted segment asks for a delivery receipt.
                sm.RegisteredDelivery = RegisteredDelivery.DeliveryReceipt;
                if (shorMessages.Count > 1)
                {
                    // With SAR TLVs, a 3-segment message with reference 42 gives segments tagged
                    // (42,1,3), (42,2,3) and (42,3,3); the byte casts keep only the low 8 bits, so
                    // counts above 255 wrap around.
                    if (useUDHinTlv)
                    {
                        sm.EsmClassObj = new EsmClassObj();
                        sm.SetShortMessageText(shorMessages[i], null, useTlvinsteadUDField);
                        sm.OptionalParams.AddTlv(new TlvSarMsgRefNumber((ushort)smsId));
                        sm.OptionalParams.AddTlv(new TlvSarSegmentSeqnum((byte)(i + 1)));
                        sm.OptionalParams.AddTlv(new TlvSarTotalSegments((byte)shorMessages.Count));
                    }
                    else
                    {
                        UDHeader uDH = new UDHeader();
                        uDH.AddIE(new UDHIEConcatenatedShortMessage(smsId, i + 1, shorMessages.Count));
                        // 0x40 sets the esm_class UDHI flag, which tells the receiver that the
                        // short message begins with a user data header.
                        sm.EsmClassObj = new EsmClassObj(0x40);

                        sm.SetShortMessageText(shorMessages[i], uDH, useTlvinsteadUDField);
                        var dbg = sm.ToString();
                    }
                }
                else
                {
                    // A single segment carries no concatenation data and uses the default
                    // esm_class.
                    sm.EsmClassObj = new EsmClassObj();
                    sm.SetShortMessageText(shorMessages[i], null, useTlvinsteadUDField);
                }
                //config Optional Parameters
                if (ConfigedOptionalParameters != null && ConfigedOptionalParameters.Tlvs.Count > 0)
                {
                    // The configured TLVs are added to every segment, after any SAR TLVs, and the
                    // collection is created first when the PDU has none.
                    if (sm.OptionalParams == null) sm.OptionalParams = new OptionalParamCollection();
                    foreach (Tlv ov in ConfigedOptionalParameters.Tlvs.Values)
                    {
                        sm.OptionalParams.AddTlv(ov);
                    }
                }
                submitsmList.Add(sm);
            }
            return submitsmList;
        }

        /// <summary>
        /// Works like CreatePdusforEnvelope, but it requests no delivery receipt, adds no
        /// configured TLVs and always puts concatenation data in a user data header.
        /// </summary>
        public List<DeliverSm> CreateDeliverPdusforEnvelope(Envelope envelope)
        {
            List<DeliverSm> submitsmList = new List<DeliverSm>();
            string chosedEncodName = "";
            SmsCharsetEncoding shortMsgEncoding = BrireRex.Drivers.Common.DataCodingHandler.DecideDataCoding(envelope.MessageData, out chosedEncodName);
            var shorMessages = BrireRex.Drivers.Common.DataCodingHandler.GetSegmentedUserText(chosedEncodName, shortMsgEncoding);
            int smsId = new Random().Next(255);

            DataCoding dataCoding;
            switch (shortMsgEncoding)
            {
                case SmsCharsetEncoding.GSM7Bit:
                    dataCoding = DataCoding.SMSCDefault;
                    break;
                case SmsCharsetEncoding.UCS2:
                    dataCoding = DataCoding.UCS2;
                    break;
                default:
                    throw new NotImplementedException();
            }

            for (int i = 0; i < shorMessages.Count; i++)
            {
                DeliverSm sm = new DeliverSm();
                sm.DataCoding = dataCoding;
                sm.SourceAddress = new GeneralAddress(envelope.Originator);
                sm.DstAddress = new GeneralAddress(envelope.Recipient);
                if (shorMessages.Count > 1)
                {
                    UDHeader uDH = new UDHeader();
                    uDH.AddIE(new UDHIEConcatenatedShortMessage(smsId, i + 1, shorMessages.Count));
                    sm.EsmClassObj = new EsmClassObj(0x40);

                    // False keeps the text in the short message field instead of a TLV.
                    sm.SetShortMessageText(shorMessages[i], uDH, false);
                    var dbg = sm.ToString();
                }
                else
                {
                    sm.EsmClassObj = new EsmClassObj();
                    sm.SetShortMessageText(shorMessages[i], null, false);
                }
                submitsmList.Add(sm);
            }
            return submitsmList;
        }
    }
}
