namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    using System;
    using System.Linq;
    using System.Text;
    using BrireRex.Utils;

    /// <summary>
    /// Represents SMS-SUBMIT PDU.
    /// </summary>
    internal class SmsPduSubmit : SMSPdu
    {
        /// <summary>
        /// Non-zero after the encoding constructor has run, because EncodeSCA reports the length of
        /// the service-centre field it built.
        /// </summary>
        private int scaFieldLength; // length of the SCA field we get from the constructor. If it's 0 then there wasn't any SCA in PDU

        /// <summary>
        /// Reply path.
        /// </summary>
        public bool RP { get; set; }

        /// <summary>
        /// User data header indicator.
        /// </summary>
        public bool UDHI { get; set; }

        /// <summary>
        /// Status report request.
        /// </summary>
        public bool SRR { get; set; }

        /// <summary>
        /// Permission for the receiver to reject the message.
        /// </summary>
        public bool RD { get; set; }

        /// <summary>
        /// Data coding scheme.
        /// </summary>
        public DataCodingScheme DCS { get; set; }

        /// <summary>
        /// Validity period format.
        /// </summary>
        public Types.ValidityPeriodFormat VPF { get; set; }

        /// <summary>
        /// Validity period field.
        /// </summary>
        public Types.ValidityPeriod VP { get; set; }

        /// <summary>
        /// Message reference.
        /// </summary>
        public string MessageReference { get; set; }

        /// <summary>
        /// Recipient address.
        /// </summary>
        public string RecipientAddress { get; set; }

        /// <summary>
        /// Decodes SMS-SUBMIT PDU from hex representation.
        /// </summary>
        /// <param name="hexString">Hex string containing raw PDU.</param>
        /// <param name="sca">Gets service center address. If SCA is not specified, returns an empty string.</param>
        /// <param name="nextIndex">In: index to start decoding from PDU. Out: index to next readable byte.</param>
        /// <returns>Instance of SmsPduSubmit.</returns>
        public static SmsPduSubmit Decode(string hexString, string sca, int nextIndex)
        {
            SmsPduSubmit spc = new SmsPduSubmit();
            // The fields are read in SMS-SUBMIT order: first octet, reference, recipient, PID,
            // DCS, validity period, user data. Each step advances nextIndex, so reordering them misreads
            // every later field.
            spc.DecodePduTypeOctet(hexString.Substring(nextIndex, 2), ref nextIndex);
            spc.MessageReference = DecodeMessageRefernce(hexString.Substring(nextIndex, 2),ref nextIndex);
            spc.RecipientAddress = DecodeGeneralPhoneNumber(hexString, ref nextIndex);
            spc.DecodePID(hexString.Substring(nextIndex, 2),ref nextIndex);
            // The DCS is read straight from the stream here, so it must come before the validity period and
            // user data that follow it.
            spc.DCS = DataCodingScheme.Decode((byte)hexString.GetIntFromHexString(ref nextIndex));
            
            TimeSpan sentTimeZone = TimeSpan.Zero;
            DateTime sentTime = default(DateTime);
            if (spc.VPF == Types.ValidityPeriodFormat.Relative)
            {
                spc.VP = new Types.RelativeValidityPeriod(hexString.Substring(nextIndex, 2));
                nextIndex += 2;
            }
            else if (spc.VPF != Types.ValidityPeriodFormat.NotPresent) nextIndex += 14;
            spc.SentTimeZone = sentTimeZone;
            spc.SentTime = sentTime;

            spc.DecodeUD(hexString, ref nextIndex);

            // The decoded instance is handed back to the caller.
            return spc;
        }

        /// <summary>
        /// Initialized a new instance of SmsPduSubmit.
        /// </summary>
        public SmsPduSubmit()
        {
            // Reply path and reject-duplicates both start cleared.
            RP = false; // set by SC
            RD = false; // Set by SC
            UDHI = false;
            PID = 0;
            DCS = new GeneralDataCoding(Types.DataCodingAlphabet.DefaultAlphabet); // 7bit default alphabet
            MessageReference = "00";
            VPF = Types.ValidityPeriodFormat.Relative;
            // Relative validity is the default, matching the VPF value set just above it.
            VP = new Types.RelativeValidityPeriod("AA"); // fo 4 days.
        }

        /// <summary>
        /// Creates new instance of SmsPduSubmit.
        /// </summary>
        /// <param name="encodedUserData">User data encoded according to given DCS. 
        /// If text is encoded as 7bit, it is coded as follows: byte i contains 7 bits of character i and 1 LSB bit of character (i-1).
        /// Thus, if text was made from 1 character only, it consists of one byte where first, most significant bit is always zero.</param>
        /// <param name="dstAddr">Destination address (16 chars max)</param>
        /// <param name="smscAddr">SCa address.</param>
        /// <param name="dcs">Data coding scheme.</param>
        /// <param name="statusReport">Flag to activate recieving status report for an SMS message.</param>
        /// <param name="udHeader">User data header. Passing null indicates that's no UDH inside the PDU.</param>
        public SmsPduSubmit(string encodedUserData, string dstAddr, string smscAddr, DataCodingScheme dcs, bool statusReport, UDHeader udHeader = null)
            : this()
        {
            // A header makes UDL start at the header's byte length, and the text length is added
            // to that below.
            if (udHeader != null)
            {
                this.UDHI = true;
                this.UDHeader = udHeader;
                UDL = udHeader.TotalHeaderLength;
            }
            DCS = dcs;
            if (dcs is GeneralDataCoding)
            {
                GeneralDataCoding gdc = (GeneralDataCoding)dcs;
                if (gdc.Alphabet == Types.DataCodingAlphabet.DefaultAlphabet) // 7bit
                {
                    if (udHeader != null)
                    {
                        // The 7-bit text starts on a septet boundary after the header. For
                        // example, a 6-octet header is 48 bits, 48 % 7 = 6, so 7 - 6 = 1 fill bit
                        // is needed. When the remainder is 0, no fill bits are added.
                        int fillBits = (udHeader.TotalHeaderLength * 8) % 7;
                        if (fillBits > 0) fillBits = 7 - fillBits;
                        UDL = (udHeader.TotalHeaderLength * 8 + fillBits) / 7;
                        UD = TextDataConverter.encode7Bit(encodedUserData, fillBits);
                        UD = UD.ToHexString();
                    }
                    else UD = TextDataConverter.SeptetStringToOctetsHex(encodedUserData);
                    // For 7-bit data, UDL counts septets, one per character plus the header length
                    // in septets set above. UCS-2 data instead adds two octets per character.
                    UDL += encodedUserData.Length;
                }
                else { UD = encodedUserData.EncodeUcs2TextToHex(); UDL += encodedUserData.Length*2; } // 16bit: 2 octets for each char
            }
            // EncodeSCA also reports the field length through scaFieldLength.
            SCA = EncodeSCA(smscAddr, out scaFieldLength);
            SRR = statusReport;
            //MessageReference -- it's "00". Always.
            DstAddress = EncodeGeneralAddress(dstAddr);
        }

        /// <summary>
        /// Decoding PDU type octer involves setting up VPF.
        /// Which is: VP field present or not and if present, what's the format?
        /// </summary>
        /// <param name="pduType"></param>
        /// <param name="nextIndex"></param>
        private void DecodePduTypeOctet(string pduType, ref int nextIndex)
        {
            int pduTypeInt = pduType.GetIntFromHexByte();
            this.RP = (pduTypeInt & 0x80) > 0;
            this.UDHI = (pduTypeInt & 0x40) > 0;
            this.SRR = (pduTypeInt & 0x20) > 0;
            // Bits 4 and 3 hold VPF: 00 means not present, 10 relative, 01 enhanced, 11 absolute.
            if ((pduTypeInt & 0x18) == 0) this.VPF = Types.ValidityPeriodFormat.NotPresent;
            if ((pduTypeInt & 0x18) == 0x10) this.VPF = Types.ValidityPeriodFormat.Relative;
            if ((pduTypeInt & 0x18) == 0x08) this.VPF = Types.ValidityPeriodFormat.Enhanced;
            if ((pduTypeInt & 0x18) == 0x18) this.VPF = Types.ValidityPeriodFormat.Absolute;
            // Bit 2 is RD. The two low MTI bits are not checked here.
            this.RD = (pduTypeInt & 0x4) > 0;
            nextIndex += 2;
        }

        /// <summary>
        /// Encodes PDU type octet.
        /// Encoding: RP(1bit)UDHI(1bit)SRR(1bit)VPF()RD(1bit)MTI(2bit).
        /// MTI is always set to 01 // yeah, it's SMS-SUBMIT
        /// </summary>
        /// <returns></returns>
        private string EncodePduTypeOctet() // RP{0}|UDHI{0}|SRR{0}|VFP{00}|RD{0}|MTI={01}  whole in hex
        {
            byte value = 0;
            // The low two bits are the message type, and 01 marks SMS-SUBMIT.
            value |= 0x01; // MTI always 01
            if (this.RD) value |= 0x04;
            switch (this.VPF)
            {
                case Types.ValidityPeriodFormat.Relative:
                    value |= 0x10;
                    break;
                case Types.ValidityPeriodFormat.Absolute:
                    value |= 0x18;
                    break;
                case Types.ValidityPeriodFormat.Enhanced:
                    value |= 0x08;
                    break;
                default:
                    break;
            }
            if (this.SRR) value |= 0x20;
            if (this.UDHI) value |= 0x40;
            if (this.RP) value |= 0x80;
            // For example, relative VPF with SRR set gives 0x01 | 0x10 | 0x20 = 0x31, written as
            // "31".
            return value.ToString("X2");
        }

        /// <summary>
        /// Gets destination address field.
        /// </summary>
        public string DstAddress { get; private set; }

        /// <summary>
        /// Represents DestinationAdress Type/format field.
        /// [TON/NPI: 1(1bit)TON(3bit)NPI(4bit) -> TON 000 = unknown; NPI 0001 = ISDN/Telephone numering plane]
        /// </summary>
        public string DstAdressType { get; set; }

        /// <summary>
        /// Decodes user data of SMS-SUBMIT PDU.
        /// </summary>
        /// <param name="data">PDU.</param>
        protected void DecodeUD(string data, ref int nextIndex)
        {
            this.UDL = data.GetIntFromHexString(ref nextIndex);
            // RawUD holds everything after the UDL octet, including any header.
            RawUD = data.Substring(nextIndex);
            if (UDHI)
            {
                UDHLength = data.GetIntFromHexString(ref nextIndex);
                // UDHLength is in octets but RawUD is in hex characters, so this offset is
                // doubled to count characters.
                UD = RawUD.Substring((UDHLength + 1) * 2);
            } else UD = RawUD;
        }

        /// <summary>
        /// Gets complete PDU.
        /// </summary>
        /// <returns>String containing PDU.</returns>
        public override string ToString()
        {
            return this.ToString(true);
        }

        public override string ToString(bool excludeSmscData)
        {
            var sb = new StringBuilder();
            
            // When the flag is true, the SCA is written first. When it is false, the PDU starts at
            // the first octet.
            if (excludeSmscData == true)
                sb.Append(this.SCA);
            
            sb.Append(this.EncodePduTypeOctet());
            
            sb.Append(this.MessageReference);
            sb.Append(this.DstAddress);            
            sb.Append(this.PID.ToString("X2"));
            sb.Append(this.DCS.Value.ToString("X2"));
            // VP is always written, even when VPF says the field is absent.
            sb.Append(VP.GetValue());
            sb.Append(this.UDL.ToString("X2"));

            if (this.UDHI)
                sb.Append(this.UDHeader.ToString());
            
            sb.Append(this.UD);
            
            return sb.ToString();
        }
    }
}
