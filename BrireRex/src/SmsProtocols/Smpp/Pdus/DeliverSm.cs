/*
 * deliver_sm request built on MessageCarrierPdu. The constructors reset the carrier fields to
 * empty or zero defaults. CreateResponse answers with a DeliverSmResp on the same sequence number,
 * and ToString renders the routing and message fields for logs.
 */
using BrireRex.Log;
using BrireRex.SmsProtocols.Gsm;
using BrireRex.SmsProtocols.Gsm.Pdus;
using BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Used when sending an sms to an ESME, either from figure1 or 
    /// when received mobile originated sms from the SMSC
    /// </summary>
    internal class DeliverSm : MessageCarrierPdu
    {
        #region Constructor

        public DeliverSm(PduHeader header) : base(header)
        {
            this.ServiceType = "";
            this.ProtocolId = 0;
            this.PriorityFlag = 0;
            this.ValidityPeriod = "";
            this.ScheduleDeliveryTime = "";
            this.ReplaceIfPresentFlag = false;
        }

        /// <summary>
        /// This form draws a new sequence number from PduHeader's shared counter; the header form
        /// keeps whatever number a decoded PDU carried.
        /// </summary>
        public DeliverSm() : this(new PduHeader(CommandType.DeliverSm)) 
        {
            
        }
        #endregion

        #region Public Methods

        public override ResponsePdu CreateResponse()
        {
            return new DeliverSmResp(new PduHeader(CommandType.DeliverSmResp, this.PduHeader.SequenceNumber));
        }

        public override string ToString()
        {
            // Reads SourceAddress, DstAddress and EsmClassObj, so all three must be set before
            // logging or a NullReferenceException escapes; the esm class is shown through a cast
            // to the EsmClass enum.
            return string.Format("DeliverSm: servicetype: {0}, SrcTon: {1}, SrcNpi: {2}, SrcAddr: {3}, DstTon: {4}, " +
                                 "DstNpi: {5}, DstAddr: {6}, EsmClass: {7}, ProtocolId:{8}, smLength: {9}, smText: {10}",
                                 this.ServiceType,
                                 this.SourceAddress.Ton,
                                 this.SourceAddress.Npi,
                                 this.SourceAddress.Address,
                                 this.DstAddress.Ton,
                                 this.DstAddress.Npi,
                                 this.DstAddress.Address,
                                 (EsmClass) this.EsmClassObj.getEsmClassValue(),
                                 this.ProtocolId,
                                 this.SmLength,
                                 this.ShortMessage);
        }
							 
        #endregion
    }
}
