using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
	/// <summary>
	/// Generic request pdu is used when sending an request that does not contain any body parameters
	/// </summary>
	internal class EnquireLink : GenericRequestPdu
	{
		/// <summary>
		/// Keep-alive request; it has no body.
		/// </summary>
		public EnquireLink(PduHeader header) : base(header)
		{
		}

        public EnquireLink() : base(new PduHeader(CommandType.EnquireLink))
        {
        }


        /// <summary>
        /// The reply echoes the sequence number so the sender can match it.
        /// </summary>
        public override ResponsePdu CreateResponse()
		{
			return new EnquireLinkResp(new PduHeader(CommandType.EnquireLinkResp, this.PduHeader.SequenceNumber));
		}

        public override string ToString()
        {
            return "EnquireLink";
        }

    }
}
