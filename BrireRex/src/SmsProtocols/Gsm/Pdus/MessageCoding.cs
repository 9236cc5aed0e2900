/*
 * Splits a data coding octet from the message-coding group. Bit 3 is kept privately, bit 2 becomes
 * DataCoding (0 or 1) and bits 1–0 become the class, so 0xF4 gives DataCoding 1 and class 0.
 */
using BrireRex.SmsProtocols.Gsm.Pdus.Types;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    class MessageCoding : DataCodingScheme
    {
        public MessageCoding(byte dcs):base ( dcs)
        {

            bit3 = (dcs & 0x08) > 0;
            dataCoding = (byte)((dcs & 0x04) > 0 ? 1 : 0);
            messageClass = (byte)(dcs & 0x03);
        }

       private  bool bit3;

        private byte dataCoding;

        public byte DataCoding
        {
            get { return dataCoding; }
        }

        private byte messageClass;

        public byte MessageClass
        {
            get { return messageClass; }
        }

    }
}
