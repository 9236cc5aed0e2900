namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// An SMPP request generic_nack is a generic negative acknowledgment to an SMPP PDU submitted with an invalid 
    /// message header.
    /// </summary>
    internal class GenericNACK : GenericRequestPdu
    {
        /// <summary>
        /// Header-only PDU; the status code in the header carries the meaning.
        /// </summary>
        public GenericNACK(PduHeader header) : base(header)
        {

        }

        // A generic_nack is never answered (SMPP 3.4, 4.3).
        public override ResponsePdu CreateResponse()
        {
            return null;
        }
    }
}
