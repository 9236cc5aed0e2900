using BrireRex.Log;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Response to an enquire link request.
    /// </summary>
    internal class EnquireLinkResp : GenericResponsePdu
    {

        /// <summary>
        /// Carries only a header.
        /// </summary>
        public EnquireLinkResp(PduHeader header) : base(header)
        {

        }

    }

}
