using System;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    class DataSm : MessageCarrierPdu
    {
        public DataSm(PduHeader header)
            : base(header)
        {
            ServiceType = "";
            ProtocolId = 0;
            PriorityFlag = 0;
            ValidityPeriod = "";
           ScheduleDeliveryTime = "";
            ReplaceIfPresentFlag = false;
            OptionalParams = new OptionalParameters.OptionalParamCollection();
            // Generated once per PDU, so every reply created from it carries the same id.
            this.submitPduId = Guid.NewGuid().ToString();
        }

        string submitPduId;
       public override ResponsePdu CreateResponse()
       {
           DataSmResp tpdu = new DataSmResp( new PduHeader(CommandType.DataSmResp, this.PduHeader.SequenceNumber));
            // The id is the first six characters of the GUID in upper case, for example "3F2A9C".
            tpdu.MessageId = submitPduId.Substring(0,6).ToUpper();
           return tpdu;
       }

       /// <summary>
       /// The same six characters the response carries, so the two can be matched.
       /// </summary>
       public override string GetSubmitreference()
       {
           return submitPduId.Substring(0, 6).ToUpper();
       }

       /// <summary>
       /// data_sm has no short message field. Only these fields are read, and then the optional
       /// parameters follow; the text is the message_payload TLV, empty when there is none.
       /// </summary>
       protected override void DecodeBody(byte[] bodydata)
       {
           if (bodydata == null)
               throw new System.IO.InvalidDataException("SMPP messageCarrier PDU, mandatory parameters missed.");
           int nextIndex = 0;
           ServiceType = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
           SourceAddress = GeneralAddress.Decode(bodydata, ref nextIndex);
           DstAddress = GeneralAddress.Decode(bodydata, ref nextIndex);
           this.EsmClassObj = new EsmClassObj(Utils.Bigendian.Getbyte(bodydata, ref nextIndex));
           this.RegisteredDelivery = (RegisteredDelivery)Utils.Bigendian.Getbyte(bodydata, ref nextIndex);
           this.DataCoding = (DataCoding)Utils.Bigendian.Getbyte(bodydata, ref nextIndex);
           OptionalParams = OptionalParameters.OptionalParamCollection.Decode(bodydata, ref nextIndex);
           OptionalParameters.Tlv payload;
           rawShortMessage = OptionalParams.Tlvs.TryGetValue(OptionalParameters.Tag.TLV_message_payload, out payload) ? payload.Value : new byte[0];
       }

       /// <summary>
       /// Writes the fields in the order DecodeBody reads them, with the text as the
       /// message_payload TLV. CommandLength must hold only the header length before the call.
       /// </summary>
       public override byte[] GetBytes()
       {
           byte[] temp;
           var ms = new System.IO.MemoryStream();
           temp = SmppPduHelper.GetBytesFromCString(ServiceType);
           ms.Write(temp, 0, temp.Length);
           temp = SourceAddress.GetBytes();
           ms.Write(temp, 0, temp.Length);
           temp = DstAddress.GetBytes();
           ms.Write(temp, 0, temp.Length);
           ms.WriteByte(EsmClassObj.getEsmClassValue());
           ms.WriteByte((byte)RegisteredDelivery);
           ms.WriteByte((byte)DataCoding);
           if (rawShortMessage != null && rawShortMessage.Length > 0)
               OptionalParams.ReplaceIfPresence(new OptionalParameters.TlvMessagePayload(rawShortMessage));
           temp = OptionalParams.GetBytes();
           ms.Write(temp, 0, temp.Length);

           PduHeader.CommandLength += (uint)ms.Length;
           temp = PduHeader.GetBytes();
           var ret = new byte[PduHeader.CommandLength];
           Array.Copy(temp, ret, temp.Length);
           Array.Copy(ms.ToArray(), 0, ret, temp.Length, ms.Length);
           return ret;
       }
    }
}
