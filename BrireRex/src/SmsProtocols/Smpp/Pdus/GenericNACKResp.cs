namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// An SMPP request generic_nack is a generic negative acknowledgment to an SMPP PDU submitted with an invalid 
    /// message header.
    /// </summary>
    internal class GenericNACKResp : GenericResponsePdu
    {
        /// <summary>
        /// Header-only PDU; decoding and encoding are inherited.
        /// </summary>
        public GenericNACKResp(PduHeader header) : base(header)
        {

        }
    }
}
