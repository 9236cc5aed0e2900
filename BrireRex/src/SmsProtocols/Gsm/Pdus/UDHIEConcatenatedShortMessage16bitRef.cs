/*
 * Variant of the concatenated-message element with a 16-bit reference (identifier 0x08, four data
 * bytes). The reference takes four hex characters and is decoded big-endian from the first two
 * bytes. Total and sequence follow as two hex digits each, and GetData writes the same layout: for
 * example, reference 0x1234 with 2 parts, part 1 gives "12340201".
 */
using System.Text;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    class UDHIEConcatenatedShortMessage16bitRef : UDHIEConcatenatedShortMessage
    {
        public UDHIEConcatenatedShortMessage16bitRef()
        {
            IEIdentifier = 0x08;
            IEDataLength = 4;
        }


        public override void DecodeValue(string valuehexString)
        {
            int pos = 0;
            IEData = valuehexString;
            RefNumber = Bigendian.BigendianToUInt16(StringHelper.GetBytesFromHexStringFast(valuehexString.Substring(pos, 4)), 0);
            pos += 4;
            TotalNumberOfParts = StringHelper.GetIntFromHexString(valuehexString, ref pos);
            SequenceNumber = StringHelper.GetIntFromHexString(valuehexString, ref pos);
        }

        public override string GetData()
        {
            StringBuilder dataBuilder = new StringBuilder();
            dataBuilder.Append(RefNumber.ToString("X4"));
            dataBuilder.Append(TotalNumberOfParts.ToString("X2"));
            dataBuilder.Append(SequenceNumber.ToString("X2"));
            return dataBuilder.ToString();
        }
    }
}
