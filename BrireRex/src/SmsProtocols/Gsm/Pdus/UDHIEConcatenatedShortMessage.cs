/*
 * Represents the concatenated-short-message element of a GSM user data header (identifier 0x00,
 * three data bytes). The element tags one part of a split SMS with a reference number, the total
 * number of parts and the part's sequence number. GetData writes these three values as two-digit
 * hex in the order reference, total, sequence, and DecodeValue reads them back in the same order
 * from a hex string, keeping the raw string as IEData.
 */
using System.Text;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    public class UDHIEConcatenatedShortMessage : UDHInformationElement
    {
        #region properties
        public int RefNumber { get; protected set; }
        public int SequenceNumber { get; protected set; }
        public int TotalNumberOfParts { get; protected set; }
        #endregion

        public UDHIEConcatenatedShortMessage()
        {
            IEIdentifier = 0x00;
            IEDataLength = 0x3;
        }

        public UDHIEConcatenatedShortMessage(int refNum, int partNumber, int TotalNOfParts) : this()
        {
            RefNumber = refNum;
            SequenceNumber = partNumber;
            TotalNumberOfParts = TotalNOfParts;
        }

        public override string GetData()
        {
            StringBuilder dataBuilder = new StringBuilder();
            // Example: reference 0x2A, 3 parts, part 2 gives "2A0302"; values above 255 produce
            // more than two digits.
            dataBuilder.Append(RefNumber.ToString("X2"));
            dataBuilder.Append(TotalNumberOfParts.ToString("X2"));
            dataBuilder.Append(SequenceNumber.ToString("X2"));
            return dataBuilder.ToString();
        }

        public override void DecodeValue(string valuehexString)
        {
            int pos = 0;
            IEData = valuehexString;
            RefNumber = StringHelper.GetIntFromHexString(valuehexString, ref pos);
            TotalNumberOfParts = StringHelper.GetIntFromHexString(valuehexString, ref pos);
            SequenceNumber = StringHelper.GetIntFromHexString(valuehexString, ref pos);
        }
    }
}
