/*
 * submit_sm response whose body is a null-terminated message id followed by optional TLVs.
 */
using BrireRex.Log;
using BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    internal class SubmitSmResp : MessageCarrierResponsePdu
    {
        public SubmitSmResp(PduHeader header) : base(header)
        {
        }

        protected override void DecodeBody(byte[] bodydata)
        {
            var nextIndex = 0;
            // An empty body gives an empty MessageId and no TLVs; TLV parsing starts right after
            // the id's terminator.
            this.MessageId = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);

            //SubmitSmResp has optional parameters
            OptionalParams = OptionalParamCollection.Decode(bodydata, ref nextIndex);
        }


        public override string ToString()
        {
            return "SubmitSmResp";
        }
    }
}
