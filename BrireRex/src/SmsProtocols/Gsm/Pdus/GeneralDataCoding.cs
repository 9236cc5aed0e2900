/*
 * Splits a data coding octet from the general coding group into its fields: bit 5 for compression,
 * bit 4 for whether a message class is given, bits 3–2 for the alphabet and bits 1–0 for the
 * class.
 */
using BrireRex.SmsProtocols.Gsm.Pdus.Types;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    class GeneralDataCoding : DataCodingScheme
    {
        public GeneralDataCoding(byte dcs)
            : base(dcs)
        {
            compressed = (dcs & 0x20) > 0;
            classSpecified = (dcs & 0x10) > 0;
            // For example, 0x08 gives (0x08 >> 2) & 3 = 2, with no compression and no class bit
            // set.
            alphabet = (byte)((dcs >> 2) & 0x03);
            messageClass = (byte)(dcs & 0x03);
        }

        private bool compressed;

        public bool Compressed
        {
            get { return compressed; }
        }

        private bool classSpecified;

        public bool ClassSpecified
        {
            get { return classSpecified; }
        }

        private byte alphabet;

        public byte Alphabet
        {
            get { return alphabet; }
        }

      
        private byte messageClass;

        public byte MessageClass
        {
            get { return messageClass; }
        }
    }
}
