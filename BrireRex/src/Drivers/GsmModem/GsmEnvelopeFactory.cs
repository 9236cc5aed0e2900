using System.Collections.Generic;
using System.Linq;
using log4net;
using VeltaBex.Message.SMS;
using GarmeNia;
using GarmeNia.Concurrent;
using BrireRex.Drivers.Common;
using BrireRex.Log;
using BrireRex.SmsProtocols.Gsm.Pdus;
using BrireRex.SmsProtocols.Gsm.Pdus.Types;

namespace BrireRex.Drivers.GsmModem
{
    /// <summary>
    /// Turns decoded incoming PDUs into envelopes. Multipart deliver PDUs are held in
    /// multipartPduContainer until every part has arrived.
    /// </summary>
    internal class GsmEnvelopeFactory
    {

        private ConcurrentList<SmsPduDeliver> multipartPduContainer;

        private ILog logger;

        public GsmEnvelopeFactory(ILog logger)
        {
            multipartPduContainer = new ConcurrentList<SmsPduDeliver>();
            this.logger = logger;
        }

        /// <summary>
        /// Returns null for unsupported PDUs and data codings, for headers without concatenation
        /// info, and for multipart messages that are still incomplete.
        /// </summary>
        public Envelope GetEnvelopeFromPdu(SMSPdu smsPdu)
        {
            if (smsPdu is SmsPduDeliver)
            {

                SmsPduDeliver deliverPdu = smsPdu as SmsPduDeliver;
                if (deliverPdu.DCS is GeneralDataCoding)
                {
                    GeneralDataCoding genDCS = (GeneralDataCoding)deliverPdu.DCS;
                    if (deliverPdu.UDHI == false)
                    {
                        EnvelopeSMSText resultEnv = new EnvelopeSMSText();
                        resultEnv.CreateTime = deliverPdu.ReceiveTime;
                        resultEnv.Originator = deliverPdu.OriginatorAddress;
                        //userdata is included in the deliverpdu
                        resultEnv.MessageData = deliverPdu.UD;
                        return resultEnv;

                    }
                    else
                    {
                        // Only the first concatenation header counts; any other header items
                        // before it are logged as unsupported.
                        foreach (var hItem in deliverPdu.UDHeader.GetHeaderList())
                        {
                            if (hItem is UDHIEConcatenatedShortMessage)
                            {

                                return ProcessAsMultipartPdu(deliverPdu, (UDHIEConcatenatedShortMessage)hItem);
                            }
                            else
                            {
                                ILogEx.LogWithCode(logger, LogCodes.ErrorGsmModemNoSupportedUDHeaderType, hItem.ToString());
                            }
                        }
                    }
                }
            }
            else if (smsPdu is SmsPduStatusReport)
            {
                SmsPduStatusReport statusRep = (SmsPduStatusReport)smsPdu;
                EnvelopeDeliveryReport deliveryReprot = new EnvelopeDeliveryReport();
                deliveryReprot.Recipient = statusRep.RecipientAddress;
                // Must stay in the same format as the callback id registered on submit, so reports
                // can be matched to sent messages.
                deliveryReprot.CallbackId = GSMString.GetPhoneNumLast6Digits(statusRep.RecipientAddress) + ":" + statusRep.MessageReference;

                deliveryReprot.StatusCode = ConvertGsmDeliverStatusToSystemDelivery(statusRep.StatusCode);
                deliveryReprot.DeliveyReason = deliveryReprot.StatusCode.ToString();
                return deliveryReprot;
            }
            return null;
        }



        /// <summary>
        /// Parts are grouped by RefNumber and originator, so concatenated messages from different
        /// senders that share a reference number are kept apart.
        /// </summary>
        private Envelope ProcessAsMultipartPdu(SmsPduDeliver smsdeliverPdu, UDHIEConcatenatedShortMessage header)
        {

            //get all pdu parts from the multipartPduContainer list
            bool isNewPduPart = false;

            List<SmsPduDeliver> allMultipartPdu = new List<SmsPduDeliver>();
            foreach (SmsPduDeliver pduPart in multipartPduContainer)
            {
                foreach (var item in pduPart.UDHeader.GetHeaderList())
                {
                    UDHIEConcatenatedShortMessage udhRefNumber = item as UDHIEConcatenatedShortMessage;
                    if (udhRefNumber != null)
                    {

                        if (udhRefNumber.RefNumber == header.RefNumber && pduPart.OriginatorAddress == smsdeliverPdu.OriginatorAddress)
                        {
                            allMultipartPdu.Add(pduPart);
                            isNewPduPart = true;
                        }
                        else
                        {
                            //no matching refnumber with his pdupart.
                            //proccess next pdupart
                        }
                        //exit foreach part-header-items, since we have found a ConcatenatedShortMessageData header in this pdu

                        break;
                    }
                }
                //continue proccesing of next pdu part in the foreach(smsDeliver pduPart in multipartPduContainer)
            }
            //if newpart of container is accepted, add it to Parts list
            //ez azért van mert az aktuális pdupart nincs még bele a containerbe, ezért hozzá kell adnunk.
            //ha nem ezt tennénk, akkor a working part-ok között nem szerepelne az ACCEPTED newpart
            // A message of one part has no stored part to match, and is complete on its own.
            if (isNewPduPart || header.TotalNumberOfParts == 1)
            {
                allMultipartPdu.Add(smsdeliverPdu);
            }

            //now we have all pdu parts in the Parts List at this point in any case







            if (allMultipartPdu.Count < header.TotalNumberOfParts)
            {
                //not all parts are collected
                //we need more part,  so wait.
                multipartPduContainer.Add(smsdeliverPdu);


                return null;
            }
            else
            {
                //all part is collected
                //assemble sms from them
                Envelope result = new EnvelopeSMSText();
                // Time and originator come from the first stored part. The text is joined by part
                // sequence number, since the parts can arrive in any order.
                result.CreateTime = allMultipartPdu[0].ReceiveTime;
                result.Originator = allMultipartPdu[0].OriginatorAddress;

                foreach (SmsPduDeliver item in allMultipartPdu.OrderBy(part => part.UDHeader.GetMultipartHeader().SequenceNumber))
                {
                    result.MessageData += item.UD;
                    //remvoe item from multipartPduContainer
                    multipartPduContainer.TryRemove(item);
                }

                allMultipartPdu.Clear();
                return result;
            }
        }

        /// <summary>
        /// Any status code not mapped here becomes Unknown.
        /// </summary>
        private DeliveryStatus ConvertGsmDeliverStatusToSystemDelivery(DeliveryReportStatusCode gsmStatuscode)
        {

            switch (gsmStatuscode)
            {
                case DeliveryReportStatusCode.Successfull: return DeliveryStatus.Successfull;
                case DeliveryReportStatusCode.Rejected: return DeliveryStatus.Rejected;
                case DeliveryReportStatusCode.UnDeliverable: return DeliveryStatus.Undeliverable;
                default: return DeliveryStatus.Unknown;
            }

        }
    }
}
