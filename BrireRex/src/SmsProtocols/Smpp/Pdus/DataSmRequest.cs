/*
 * Splits the SMPP esm_class byte into bit groups (EsmClassObj) and encodes or decodes the common
 * body of message-carrying PDUs (MessageCarrierPdu): service type, both addresses, esm_class,
 * protocol and priority bytes, two time strings, delivery flags, data coding, sm_length with the
 * short message, then optional TLVs. Text goes in through SetShortMessageText, which builds
 * rawShortMessage from an optional user data header plus the encoded text and sets SmLength.
 * GetBytes writes those bytes either inline or as a message_payload TLV. DecodeBody refills
 * rawShortMessage from the body or from message_payload and parses a user data header when
 * esm_class asks for one. Reading ShortMessage decodes rawShortMessage lazily through
 * GetShortMessageText and caches the result.
 */
using System;
using System.Linq;
using System.Text;
using BrireRex.SmsProtocols.Gsm.Pdus;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    class EsmClassObj
    {
        public bool Udhi { get; set; }

        public byte MessagingMode { get; set; }

        public byte MessageType { get; set; }

        public byte GsmNetworkSpecificFeatures { get; set; }

        public EsmClassObj()
        {
            MessagingMode = 0;
            MessageType = 0;
            GsmNetworkSpecificFeatures = 0;
        }

        public EsmClassObj(byte esmClassbyte)
        {
            // The masks keep each group in its original bit position and do not shift it: 0x43
            // gives MessagingMode 3, MessageType 0 and GsmNetworkSpecificFeatures 0x40, which is
            // why DecodeBody compares against 0x40.
            MessagingMode = (byte)(esmClassbyte & 0x03);
            MessageType = (byte)(esmClassbyte & 0x3C);
            GsmNetworkSpecificFeatures = (byte)(esmClassbyte & 0xC0);
        }

        public byte getEsmClassValue()
        {
            // ORing the unshifted groups rebuilds the byte, so 0x43 round-trips to 0x43; the
            // setters do not mask, so a value set outside its group's bits leaks into the other
            // groups.
            return (byte)(MessagingMode | MessageType | GsmNetworkSpecificFeatures);
        }
    }

    abstract class MessageCarrierPdu : RequestPdu
    {
        /// <summary>
        /// Cached decoded text; the getter replaces it on the first read and after each
        /// SetShortMessageText.
        /// </summary>
        private string _shortMessage;
        private bool UseTlvMessagePaloadInsteadofUDFiled = false;
        /// <summary>
        /// The encoded message as sent or received, including any user data header bytes ahead of
        /// the text.
        /// </summary>
        protected byte[] rawShortMessage;
        /// <summary>
        /// Set by SetShortMessageText so that the next read of ShortMessage re-decodes from
        /// rawShortMessage instead of returning the text that was passed in. For example, under
        /// ASCII coding "é" comes back as "?".
        /// </summary>
        private bool dataChanged = false;
        #region property
        public string ServiceType { get; set; }

        public GeneralAddress SourceAddress { get; set; }

        public GeneralAddress DstAddress { get; set; }

        public EsmClassObj EsmClassObj{ get; set; }

        public byte ProtocolId { get; set; }

        public byte PriorityFlag { get; set; }

        public string ScheduleDeliveryTime { get; set; }

        public string ValidityPeriod { get; set; }

        public RegisteredDelivery RegisteredDelivery { get; set; }

        public bool ReplaceIfPresentFlag { get; set; }

        public DataCoding DataCoding { get; set; }

        public byte DefaultMsgId { get; set; }

        public byte SmLength { get; set; }

        public string ShortMessage
        {
            get
            {
                // Decoding clears the flag, and GetShortMessageText stores its result through the
                // private setter, so later reads return the cached string.
                if (_shortMessage == null || dataChanged)
                {
                    dataChanged = false;
                    return GetShortMessageText();
                }
                else
                    return _shortMessage;
            }
            private set { _shortMessage = value; }
        }

        //spec available values are: 
        ////Length of associated parameter. Must match the 
        //Length value of the UDHI Header
        ////Tag reference number of the message.
        ////Total number of concatenated short messages
        ////Sequence number of current short message
        /////Indicator values, i.e. 0000,0001 and 1010, etc.
        public UDHeader UDHeader { get; protected set; }
        #endregion

        protected MessageCarrierPdu(PduHeader header)
            : base(header)
        {
            // Starts at 0, so GetBytes can call getEsmClassValue on a PDU that was built rather
            // than decoded.
            EsmClassObj = new EsmClassObj();
        }

        /// <summary>
        /// Copies length bytes starting at nextIndex and advances nextIndex past them. With data of
        /// 10 bytes, nextIndex 8 and length 3, only 2 bytes remain, so it throws instead of reading
        /// past the end.
        /// </summary>
        protected byte[] GetRawShortMessage(byte[] data, int length, ref int nextIndex)
        {
            if (data == null || length < 0 || nextIndex < 0 || nextIndex > data.Length || length > data.Length - nextIndex)
                throw new System.IO.InvalidDataException("SMPP messageCarrier PDU, short message length exceeds PDU body.");
            var rawData = new byte[length];
            Array.Copy(data, nextIndex, rawData, 0, length);
            nextIndex += length;
            return rawData;
        }

      /// <summary>
      /// Each reader advances nextIndex, so the fields must be read in exactly this order; GetBytes
      /// writes them in the same order.
      /// </summary>
      protected   override void DecodeBody(byte[] bodydata)
      {
          if (bodydata == null)
              throw new System.IO.InvalidDataException("SMPP messageCarrier PDU, mandatory parameters missed.");
          int nextIndex = 0;
          ServiceType = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
          SourceAddress = GeneralAddress.Decode(bodydata, ref nextIndex);
          DstAddress = GeneralAddress.Decode(bodydata, ref nextIndex);
          EsmClassObj = new EsmClassObj(Bigendian.Getbyte(bodydata, ref nextIndex));
          ProtocolId = Bigendian.Getbyte(bodydata, ref nextIndex);
          PriorityFlag = Bigendian.Getbyte(bodydata, ref nextIndex);
          ScheduleDeliveryTime = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
          ValidityPeriod = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
          RegisteredDelivery = (RegisteredDelivery)Bigendian.Getbyte(bodydata, ref nextIndex);
          // Only the byte value 1 counts as true; any other value decodes as false.
          ReplaceIfPresentFlag = Bigendian.Getbyte(bodydata, ref nextIndex) == 1;
          DataCoding = (DataCoding)Bigendian.Getbyte(bodydata, ref nextIndex);
          DefaultMsgId = Bigendian.Getbyte(bodydata, ref nextIndex);
          SmLength = Bigendian.Getbyte(bodydata, ref nextIndex);
          // SmLength is a single byte, so at most 255 bytes can come from the inline field.
          rawShortMessage = GetRawShortMessage(bodydata, SmLength, ref nextIndex);
          //smLength is 0 in case the message length is more than 254 and a TLV optional parameter is used
          OptionalParams = OptionalParameters.OptionalParamCollection.Decode(bodydata,ref nextIndex);
          BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters.Tlv tlvMdg= null;
          // message_payload is used only when sm_length is 0; if the body has both an inline
          // message and the TLV, the inline bytes are kept.
          if (SmLength == 0 && OptionalParams.Tlvs.TryGetValue(OptionalParameters.Tag.TLV_message_payload, out tlvMdg))
          {
              int tlvnextIndex = 0;
              rawShortMessage = GetRawShortMessage(tlvMdg.Value, tlvMdg.Value.Length, ref tlvnextIndex);
          }

          try
          {
              // 0x40 is the masked bit that signals a user data header. The header is parsed from
              // a hex string of rawShortMessage starting at offset 0; if parsing throws, the
              // exception is caught and UDHeader keeps its previous value.
              if (EsmClassObj.GsmNetworkSpecificFeatures == 0x40)
              {
                  nextIndex = 0;
                  UDHeader = UDHeader.Decode(StringHelper.BytesToHex(rawShortMessage), ref nextIndex);
              }
          }
          catch (Exception)
          {
          }
      }

        /// <summary>
        /// Body length is added to PduHeader.CommandLength, so CommandLength must hold only the
        /// header size before the call; a second call adds the body again.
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
            ms.WriteByte(ProtocolId);
            ms.WriteByte(PriorityFlag);
            temp = SmppPduHelper.GetBytesFromCString(ScheduleDeliveryTime);
            ms.Write(temp, 0, temp.Length);
            temp = SmppPduHelper.GetBytesFromCString(ValidityPeriod);
            ms.Write(temp, 0, temp.Length);
            ms.WriteByte((byte)RegisteredDelivery);
            ms.WriteByte(ReplaceIfPresentFlag ? (byte)1 : (byte)0);
            ms.WriteByte((byte)DataCoding);
            ms.WriteByte(DefaultMsgId);

            // This path writes sm_length 0 and puts rawShortMessage into OptionalParams as
            // message_payload, replacing any earlier one; OptionalParams must be set for it.
            if (UseTlvMessagePaloadInsteadofUDFiled)
            {
                ms.WriteByte(0); //smLength must be set to 0;
                OptionalParams.ReplaceIfPresence(new BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters.TlvMessagePayload(rawShortMessage));
            }
            else
            {
                // SmLength is written as stored, so it must match rawShortMessage;
                // SetShortMessageText and DecodeBody keep the two in step.
                ms.WriteByte(SmLength);
                if (rawShortMessage != null)
                    ms.Write(rawShortMessage, 0, rawShortMessage.Length);
            }
           
            if (OptionalParams != null)
            {
                temp = OptionalParams.GetBytes();
                ms.Write(temp, 0, temp.Length);
            }

            PduHeader.CommandLength += (uint)ms.Length;
            temp = PduHeader.GetBytes();
            // The result buffer is sized from the updated CommandLength and holds the header bytes
            // followed by the body.
            var ret = new byte[PduHeader.CommandLength];

            Array.Copy(temp, ret, temp.Length);
            Array.Copy(ms.ToArray(), 0, ret, temp.Length, ms.Length);

            return ret;
        }

        /// <summary>
        /// this Function Sets the Bytes representing the shortMessage according to what the desired dataCoding is
        /// </summary>
        /// <param name="smsText"></param>
        public void SetShortMessageText(string smsText, UDHeader header,bool useTlvMessagePaloadInsteadofUDFiled)
        {
            // Sets the flag before assigning ShortMessage so the next read decodes from the new
            // bytes.
            dataChanged = true;
            UseTlvMessagePaloadInsteadofUDFiled = useTlvMessagePaloadInsteadofUDFiled;
            UDHeader = header;
            
            ShortMessage = smsText;
            byte[] shortMessageBytes = null;
            var ms= new System.IO.MemoryStream();
            // Header bytes go first, so the text follows them. For example, a 6-byte header plus
            // "Hi" in UCS2 (00 48 00 69) gives 10 bytes and SmLength 10.
            if (UDHeader != null)
            {
                shortMessageBytes = UDHeader.GetBytes();
                ms.Write(shortMessageBytes, 0, shortMessageBytes.Length);
                shortMessageBytes = null;
            }
            switch (DataCoding)
            {
                case DataCoding.SMSCDefault:
                case DataCoding.Latin1:
                case DataCoding.ASCII:
                    shortMessageBytes = System.Text.Encoding.ASCII.GetBytes(smsText);
                    break;
                case DataCoding.UCS2:
                    shortMessageBytes = System.Text.Encoding.BigEndianUnicode.GetBytes(smsText);
                    break;
                default:
                    // A coding not named in the enum is read as a GSM data coding scheme: alphabet
                    // 0 is encoded as ASCII and alphabet 2 as big-endian UCS2; any other leaves
                    // only the header bytes.
                    var gdc = DataCodingScheme.Decode((byte)DataCoding) as GeneralDataCoding;
                    if (gdc != null && gdc.Alphabet == 0)
                        shortMessageBytes = System.Text.Encoding.ASCII.GetBytes(smsText);
                    else if (gdc != null && gdc.Alphabet == 0x02)
                        shortMessageBytes = System.Text.Encoding.BigEndianUnicode.GetBytes(smsText);
                    break;
            }
            if (shortMessageBytes != null)
                ms.Write(shortMessageBytes, 0, shortMessageBytes.Length);
            rawShortMessage = ms.ToArray();
            // Without message_payload, text longer than a byte can count is rejected. The
            // message_payload path writes 0 instead.
            if (!UseTlvMessagePaloadInsteadofUDFiled && rawShortMessage.Length > byte.MaxValue)
                throw new ArgumentException("Short message is too long for sm_length; use the message_payload option.", "smsText");
            // On the message_payload path the cast can truncate, so 300 bytes gives 44, but
            // GetBytes writes 0 on that path and does not use SmLength.
            SmLength = (byte)rawShortMessage.Length;
        }

        private string GetShortMessageText()
        {
            string ret = null;
            byte[] textBytes = rawShortMessage;
            if (UDHeader != null)
            {
                // The header length is clamped to the buffer: with 10 raw bytes and a 6-byte
                // header the text is 4 bytes; a header longer than the buffer leaves the text
                // empty.
                int headerLen = UDHeader.TotalHeaderLength;
                if (headerLen < 0 || headerLen > rawShortMessage.Length)
                    headerLen = rawShortMessage.Length;
                int newLen = rawShortMessage.Length - headerLen;
                 textBytes = new byte[newLen];
                Array.Copy(rawShortMessage, headerLen, textBytes, 0, newLen);
            }

            switch (DataCoding)
            {
                //normally datacoding is defined according to smpp v3.4 spec
                //but sometimes datacoding is given as bytevalued datacoding of Gsm spec, thus:
                case DataCoding.SMSCDefault:
                case DataCoding.Latin1:
                case DataCoding.ASCII:
                    ret = ozEncoding.ozEncoding.GSM7bit.GetDecodedString(System.Text.Encoding.ASCII.GetString(textBytes));
                    break;
                case DataCoding.UCS2:
                    ret = System.Text.Encoding.BigEndianUnicode.GetString(textBytes);
                    break;
                
                default:
                    //normally datacoding is defined according to smpp v3.4 spec
                    //but sometimes datacoding is given as bytevalued datacoding of Gsm spec, thus:
                    var dc = DataCodingScheme.Decode((byte)DataCoding);
                    if (dc != null)
                    {
                        var dc2 = dc as GeneralDataCoding;
                        if (dc2 != null)
                        {
                            if (dc2.Alphabet == 0)
                                ret = ozEncoding.ozEncoding.GSM7bit.GetDecodedString(System.Text.Encoding.ASCII.GetString(textBytes));
                            else if (dc2.Alphabet == 0x02)
                                ret = System.Text.Encoding.BigEndianUnicode.GetString(textBytes);
                        }
                    }
                    break;

            }
            // Instead of throwing on an unsupported coding, it returns a readable string with the
            // coding and the text bytes in hex, and this string is also cached.
            if (ret == null)
            {
                ret = string.Format("Sms Datacoding is not supported: {0} RawshortMessageField: {1}"
                    , DataCoding, StringHelper.BytesToHex(textBytes));
            }

            this.ShortMessage = ret;
            return ret;
        }

        /// <summary>
        /// The base returns null; DataSm overrides it to return the same six upper-case characters
        /// it puts into its response's MessageId.
        /// </summary>
        public virtual string GetSubmitreference(){
            return null;
        }
    }
}
