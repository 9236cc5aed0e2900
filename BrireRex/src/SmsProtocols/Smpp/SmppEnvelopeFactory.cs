/*
 * Turns incoming SMPP message-carrying PDUs into envelopes for the application: deliver_sm PDUs
 * are first checked as delivery receipts, then treated as multipart or single text messages.
 * Multipart parts, identified either by a concatenation user data header or by SAR optional
 * parameters, are held in a shared concurrent list until every part of a group has arrived, and
 * only then is one envelope built from them. GetEnvelopeFromPdu returns null whenever no envelope
 * is ready, including non-carrier PDUs, unsupported headers and incomplete groups.
 */
using System.Linq;
using System.Text.RegularExpressions;
using VeltaBex.Message.SMS;
using GarmeNia.Concurrent;
using BrireRex.Log;
using BrireRex.SmsProtocols.Gsm.Pdus;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.Utils;
using log4net;
using ILogEx = GarmeNia.ILogEx;
using System;
using System.Collections.Generic;

namespace BrireRex.SmsProtocols.Smpp
{
    class SmppEnvelopeFactory
    {
        /// <summary>
        /// Holds parts of multipart messages still waiting for their siblings; entries are removed
        /// when their group is assembled.
        /// </summary>
        private ConcurrentList<MessageCarrierPdu> multipartPduContainer;
        private SmppSpecificVariablesConfig specificVariablesConfig;
        private ILog logger;

        public SmppEnvelopeFactory(ILog logger, SmppSpecificVariablesConfig specificVariablesConfig)
        {
            this.multipartPduContainer = new GarmeNia.Concurrent.ConcurrentList<MessageCarrierPdu>();
            this.logger = logger;
            this.specificVariablesConfig = specificVariablesConfig;
        }

        public Envelope GetEnvelopeFromPdu(SmppPdu smppPdu)
        {
            Envelope envelope;
            MessageCarrierPdu deliverSmPdu = smppPdu as MessageCarrierPdu;
            if (deliverSmPdu != null)
            {
                // Only deliver_sm PDUs are tested as receipts; other carrier PDUs go straight to
                // text handling. If the text looks like a receipt but no pattern matches, the PDU
                // is also processed as an ordinary message.
                if (smppPdu.PduHeader.CommandId == CommandType.DeliverSm)
                {
                    // Try to identifty this message is Receipted Message or Intermediate Notification
                    envelope = this.TryToIdentifyAsDeliveryRepot(deliverSmPdu);
                    if (envelope != null)
                    {
                        return envelope;
                    }
                }

                // gsm message feature represented 'contains UDHI'
                if (deliverSmPdu.EsmClassObj.GsmNetworkSpecificFeatures == 64)  // Message contains multipart header
                {
                    if (deliverSmPdu.UDHeader != null)
                    {
                        // Client, plz notice, you need to analyze additional UDHeader by yourself.
                        foreach (UDHInformationElement header in deliverSmPdu.UDHeader.GetHeaderList())
                        {
                            if (header is UDHIEConcatenatedShortMessage)
                            {
                                return ProcessAsMultipartPdu(deliverSmPdu, header as UDHIEConcatenatedShortMessage);
                            }
                            else
                            {
                                ILogEx.LogWithCode(logger, LogCodes.WarnNotSupportedUdheaderInformation);
                            }
                        }
                    }
                    else	// multi sar segment sms without udh
                    {
                        // Without a user data header the parts can still be tied together by SAR
                        // TLVs, which are converted into the same concatenation header shape.
                        if (deliverSmPdu.OptionalParams.SarTlvsContains())
                        {
                            return ProcessAsMultipartPdu(deliverSmPdu, deliverSmPdu.OptionalParams.ConvertSARToUDHIConcatenatedShortMessage(), true);
                        }
                        else
                        {
                            ILogEx.LogWithCode(logger, LogCodes.InfoUnknowMultipartSms, StringHelper.BytesToHex(deliverSmPdu.GetBytes()));
                        }
                    }
                }
                else // Standard single part message   
                {
                    // A PDU without the UDHI flag can still be part of a multipart message if it
                    // carries SAR TLVs.
                    if (deliverSmPdu.OptionalParams.SarTlvsContains())
                    {
                        return ProcessAsMultipartPdu(deliverSmPdu, deliverSmPdu.OptionalParams.ConvertSARToUDHIConcatenatedShortMessage(), true);
                    }
                    else
                    {
                        envelope = new EnvelopeSMSText();
                        envelope.Originator = deliverSmPdu.SourceAddress.Address;
                        envelope.Recipient = deliverSmPdu.DstAddress.Address;
                        ((EnvelopeSMSText)envelope).MessageData = deliverSmPdu.ShortMessage;

                        // GetSubmitreference may return null, in which case no reference id is
                        // added.
                        string reference = deliverSmPdu.GetSubmitreference();
                        if (reference != null)
                        {
                            envelope.ReferenceIds.Add(reference);
                        }

                        envelope.DeliveryHandling = (byte)deliverSmPdu.RegisteredDelivery;
                        return envelope;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Create a result envelope if the last multipart pdu has coming.
        /// </summary>
        private Envelope ProcessAsMultipartPdu(MessageCarrierPdu deliverPdu, UDHIEConcatenatedShortMessage header, bool processedBySAR = false)
        {
            // Parts belong to one group when their reference number and source address both match
            // the current PDU's; the destination address is not compared. Stored PDUs whose header
            // cannot be read are skipped.
            bool isSamePdu = false;
            List<MessageCarrierPdu> pduGroup = new List<MessageCarrierPdu>();
            foreach (MessageCarrierPdu pdu in this.multipartPduContainer) 
            {
                UDHIEConcatenatedShortMessage itemHeader;
                // Each stored PDU is read by its own kind: SAR TLVs when it has no user data
                // header, otherwise its concatenation header.
                if (pdu.UDHeader == null)
                { 
                    itemHeader = pdu.OptionalParams.ConvertSARToUDHIConcatenatedShortMessage();
                }
                else
                {
                    itemHeader = pdu.UDHeader.GetMultipartHeader();
                }
                
                if (itemHeader != null && itemHeader.RefNumber == header.RefNumber
                    && pdu.SourceAddress.Address == deliverPdu.SourceAddress.Address)
                {
                    pduGroup.Add(pdu);
                    isSamePdu = true;
                }
            }

            // The current PDU is always counted together with the stored parts of its group.
            pduGroup.Add(deliverPdu);

            // Parts are counted, not matched by sequence number, so a repeated part also raises
            // the count. Example: with TotalNumberOfParts 3 and one matching part stored, the
            // count is 2, so this PDU is stored and null returned; when the third arrives the
            // count reaches 3 and the message is assembled.
            if (pduGroup.Count < header.TotalNumberOfParts)
            {
                this.multipartPduContainer.Add(deliverPdu);
                return null;
            }
            else // all portion already 
            {
                Envelope envelope = new EnvelopeSMSText();
                envelope.CreateTime = DateTime.Now;
                // Originator and recipient come from the first group member, which is the earliest
                // matching stored part in list order, or the current PDU for a single-part group.
                envelope.Originator = pduGroup[0].SourceAddress.Address;
                envelope.Recipient = pduGroup[0].DstAddress.Address;

                // The text is joined by part sequence number, since the parts can arrive in any
                // order.
                foreach (MessageCarrierPdu pdu in pduGroup.OrderBy(part => (part.UDHeader == null ? part.OptionalParams.ConvertSARToUDHIConcatenatedShortMessage() : part.UDHeader.GetMultipartHeader()).SequenceNumber))
                {
                    ((EnvelopeSMSText)envelope).MessageData += pdu.ShortMessage;
                    string reference = pdu.GetSubmitreference();
                    if (reference != null)
                    {
                        envelope.ReferenceIds.Add(reference);
                    }
                    // Each assembled part is removed from the container; the current PDU was never
                    // added to it in this branch.
                    this.multipartPduContainer.TryRemove(pdu);
                }
                // The last group member is always the current PDU, so its RegisteredDelivery value
                // sets the envelope's delivery handling.
                envelope.DeliveryHandling = (byte)pduGroup[pduGroup.Count - 1].RegisteredDelivery;
                pduGroup.Clear();
                return envelope;
            }
        }

        /// <summary>
        /// Recognises a delivery receipt in the short message text and parses it with up to four
        /// regular expressions tried in order, returning null when the text is empty, lacks the
        /// receipt markers or an "id:" field, or matches none of them.
        /// </summary>
        private EnvelopeDeliveryReport TryToIdentifyAsDeliveryRepot(MessageCarrierPdu deliverSm)
        {

            if (string.IsNullOrEmpty(deliverSm.ShortMessage))
            {
                return null;
            }
            EnvelopeDeliveryReport deliveryReport = null;
            // The gate passes if the text contains "dlvrd:", contains "stat:", or has "done date"
            // anywhere after its first character.
            if (deliverSm.ShortMessage.IndexOf("dlvrd:") > -1 || deliverSm.ShortMessage.IndexOf("done date") > 0 || deliverSm.ShortMessage.IndexOf("stat:") > -1 && deliverSm.ShortMessage.IndexOf("stat:") > -1)
            {
                if (deliverSm.ShortMessage.IndexOf("id:") > -1)
                {
                    bool deliveryParseSuccessed = false;
                    string id = "";
                    string submitdate = "";
                    string donedate = "";
                    string stat = "";
                    string err = "";
                    string text = "";

                    try
                    {
                        bool hasText = true;
                        // The patterns are not anchored and ignore case, so a receipt may be
                        // preceded by other text. Example: "id:7 sub:1 dlvrd:1 submit date:X done
                        // date:Y stat:DELIVRD err:0 text:hi" gives id "7", stat "DELIVRD", err "0"
                        // and text "hi".
                        string pattern = "id: *([^ ]+) +sub: *([^ ]+) +dlvrd: *([^ ]+) +submit date: *([^ ]+) +done date: *([^ ]+) +stat: *([^ ]+) +err: *([^ ]+) +text: *(.*)";
                        Match deliveryReportMatch = Regex.Match(deliverSm.ShortMessage, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        if (!deliveryReportMatch.Success)
                        {
                            hasText = false;
                            // The fallback is the same format without the trailing text field, so
                            // text stays empty.
                            pattern = "id: *([^ ]+) +sub: *([^ ]+) +dlvrd: *([^ ]+) +submit date: *([^ ]+) +done date: *([^ ]+) +stat: *([^ ]+) +err: *([^ ]+)";
                            deliveryReportMatch = Regex.Match(deliverSm.ShortMessage, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        }
                        if (deliveryReportMatch.Success)
                        {
                            var deliveryReportMatchGroups = deliveryReportMatch.Groups;
                            // Groups are read in pattern order starting at 1, since group 0 is the
                            // whole match.
                            int n = 1;
                            id = deliveryReportMatchGroups[n++].ToString();
                            string sub = deliveryReportMatchGroups[n++].ToString();
                            string dlvrd = deliveryReportMatchGroups[n++].ToString();
                            submitdate = deliveryReportMatchGroups[n++].ToString();
                            donedate = deliveryReportMatchGroups[n++].ToString();
                            stat = deliveryReportMatchGroups[n++].ToString();
                            err = deliveryReportMatchGroups[n++].ToString();
                            if (hasText)
                            {
                                text = deliveryReportMatchGroups[n++].ToString();
                            }
                            else
                            {
                                text = "";
                            }
                            deliveryParseSuccessed = true;
                        }

                        //2014/7/2				Add new delivery message regex patten
                        if (!deliveryReportMatch.Success)
                        {
                            // This form lacks sub and dlvrd; text stays empty.
                            pattern = "id: *([^ ]+) +submit date: *([^ ]+) +done date: *([^ ]+) +stat: *([^ ]+) +err: *([^ ]+)";
                            deliveryReportMatch = Regex.Match(deliverSm.ShortMessage, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                            if (deliveryReportMatch.Success)
                            {
                                var deliveryReportMatchGroups = deliveryReportMatch.Groups;
                                int n = 1;
                                id = deliveryReportMatchGroups[n++].ToString();
                                submitdate = deliveryReportMatchGroups[n++].ToString();
                                donedate = deliveryReportMatchGroups[n++].ToString();
                                stat = deliveryReportMatchGroups[n++].ToString();
                                err = deliveryReportMatchGroups[n++].ToString();

                                deliveryParseSuccessed = true;
                            }

                        }

                        if (!deliveryReportMatch.Success)
                        {
                            // This form carries oa and da instead of sub and dlvrd, and its submit
                            // date must end in a space and an hours:minutes time; it has no done
                            // date, so donedate stays empty.
                            pattern = "id: *([^ ]+) +oa: *([^ ]+) +da: *([^ ]+) +submit date: *([^ ]+ \\d{1,2}:\\d{1,2}) +stat: *([^ ]+) +err: *([^ ]+) +text: *(.*)";
                            deliveryReportMatch = Regex.Match(deliverSm.ShortMessage, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                            // 2014/7/2 Modify: Add 'oa:' 'da:' and 'text' to regex patten
                            if (deliveryReportMatch.Success)
                            {
                                var deliveryReportMatchGroups = deliveryReportMatch.Groups;
                                int n = 1;
                                id = deliveryReportMatchGroups[n++].ToString();
                                string oa = deliveryReportMatchGroups[n++].ToString();
                                string da = deliveryReportMatchGroups[n++].ToString();
                                submitdate = deliveryReportMatchGroups[n++].ToString();
                                stat = deliveryReportMatchGroups[n++].ToString();
                                err = deliveryReportMatchGroups[n++].ToString();
                                text = deliveryReportMatchGroups[n++].ToString();
                                deliveryParseSuccessed = true;
                            }
                        }
                    }
                    catch
                    {
                        // A regex error is logged and the PDU is treated as not a receipt.
                        deliveryParseSuccessed = false;
                        ILogEx.LogWithCode(logger, LogCodes.ErrorSmppCannotDecodeDeliveryReport, deliverSm.ShortMessage);
                    }

                    if (deliveryParseSuccessed)
                    {
                        deliveryReport = new EnvelopeDeliveryReport();
                        deliveryReport.Recipient = deliverSm.DstAddress.Address;
                        deliveryReport.Originator = deliverSm.SourceAddress.Address;
                        deliveryReport.CallbackId = id;
                        // StatusCode is derived from the stat and err values by the parser helper,
                        // and the reason joins err and text, e.g. "0;hi" for the example above.
                        deliveryReport.StatusCode = DeliveryReportParserhelper.GetStatusCode(stat, err);
                        deliveryReport.DeliveyReason = err + ";" + text;

                        // Each date is decoded with the configured format on its own; a failure is
                        // logged and leaves that time unset while the report is still returned.
                        try
                        {
                            deliveryReport.ReceivedTime = DeliveryReportParserhelper.DecodeDateTime(donedate, specificVariablesConfig.DeliveryReportDateFormat);
                        }
                        catch
                        {
                            ILogEx.LogWithCode(logger, LogCodes.ErrorSmppCannotDecodeDate, donedate, deliverSm.ShortMessage);
                        }
                        try
                        {
                            deliveryReport.SentTime = DeliveryReportParserhelper.DecodeDateTime(submitdate, specificVariablesConfig.DeliveryReportDateFormat);
                        }
                        catch
                        {
                            ILogEx.LogWithCode(logger, LogCodes.ErrorSmppCannotDecodeDate, submitdate, deliverSm.ShortMessage);
                        }

                        deliveryReport.MessageData = deliverSm.ShortMessage;
                    }


                }
            }

            return deliveryReport;
        }
    }
}
