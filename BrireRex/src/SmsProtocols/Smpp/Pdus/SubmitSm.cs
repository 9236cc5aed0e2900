using System;
using BrireRex.Log;
using BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// The short_message Sms class PDU parameter should be encoded as using an SMSC Default Alphabet. 
    /// If required the mobile equipment manufacturer may recommend the use of the ANSI-41 IS-637 Messaging bearer data 
    /// Transfer format where there is no restriction on the 140 octet length. In all cases the receiving wireless network 
    /// should handle any protocol issues between it and the mobile equipment.
    /// </summary>
    internal class SubmitSm : MessageCarrierPdu
    {
        #region Private field

        /// <summary>
        /// Random id made at construction; its first six characters serve as the local reference.
        /// </summary>
        private string submitPduId;
        
        #endregion

        #region Constructors

        public SubmitSm(PduHeader header) : base(header)
        {
            this.ServiceType = "";
            this.ProtocolId = 0;
            this.PriorityFlag = 0;
            this.ValidityPeriod = "";
            this.ScheduleDeliveryTime = "";
            this.ReplaceIfPresentFlag = false;
            this.submitPduId = Guid.NewGuid().ToString();
        }

        public SubmitSm() : this(new PduHeader(CommandType.SubmitSm))
        {
            this.OptionalParams = new OptionalParamCollection();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The response carries the same six-character reference that GetSubmitreference returns,
        /// so the two can be matched.
        /// </summary>
        public override ResponsePdu CreateResponse()
        {
            return new SubmitSmResp(new PduHeader(CommandType.SubmitSmResp, this.PduHeader.SequenceNumber))
                {
                    MessageId = this.submitPduId.Substring(0, 6).ToUpper()
                };
        }

        public override string ToString()
        {
            return "SubmitSm";
        }

        public override string GetSubmitreference()
        {
            return this.submitPduId.Substring(0, 6).ToUpper();
        }

        #endregion
    }
}
