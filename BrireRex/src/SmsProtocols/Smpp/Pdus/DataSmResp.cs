/*
 * Decodes a data_sm response: a NUL-terminated message id followed by optional TLVs. Encoding uses
 * the inherited GetBytes, which writes only the message id.
 */
namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    class DataSmResp : MessageCarrierResponsePdu
    {
        public DataSmResp(PduHeader header)
            : base(header)
        {

        }
       protected override void DecodeBody(byte[] bodydata)
       {
           int nextIndex = 0;
           this.MessageId = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
           OptionalParams = BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters.OptionalParamCollection.Decode(bodydata, ref nextIndex);
       }
    }
}
