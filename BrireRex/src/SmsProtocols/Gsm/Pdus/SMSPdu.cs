/*
 * Abstract base for SMS PDUs carried as hex strings. It holds the fields that delivered PDUs and
 * status reports fill in, plus static helpers for reading and writing address, timestamp and
 * single-octet fields. The decoders share a ref nextIndex cursor counted in hex characters, two
 * per octet, and advance it past each field they read, so calls must follow the field order of the
 * PDU. Subclasses supply ToString(bool), which the two length properties measure.
 */
using System;
using System.Linq;
using System.Text;
using BrireRex.SmsProtocols.Gsm.Pdus.Types;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    public abstract class SMSPdu 
    {
        private string smscAddress;
        private byte smscTOA;

        #region Properties
      
        /// <summary>
        /// Short Message Service Cneter
        /// </summary>
        public string SCA { get; set; }

        /// <summary>
        /// Actual semi-octet data PDU.
        /// </summary>
        public string RawData { get; set; }

        /// <summary>
        /// Total length of semi-octet data size.
        /// </summary>
        public int TotalLength
        {
            // Counts hex characters of ToString(true), not octets.
            get { return ToString(true).Length; }
        }

        /// <summary>
        /// Actual data length.
        /// </summary>
        public int PduDataLength
        {
            // Counts octets of ToString(false), two hex characters per octet.
            get { return ToString(false).Length / 2; }
        }


        /// <summary>
        /// Raw User Data string.
        /// </summary>
        public string RAWUD { get; private set; }

        /// <summary>
        /// PID value.
        /// </summary>
        public int PID { get; set; }

        /// <summary>
        /// SMS Sent SMSC TimeZone;
        /// </summary>
        public TimeSpan SentTimeZone { get; set; }

        /// <summary>
        /// SMS Received SMSC TimeZone.
        /// </summary>
        public TimeSpan ReceivedTimeZone { get; set; }

        /// <summary>
        /// SMS Sent time.
        /// </summary>
        public DateTime SentTime { get; set; }


        /// <summary>
        /// SMS Sent Completed Time.
        /// </summary>
        public DateTime ReceiveTime { get; set; }


        /// <summary>
        /// User actual content.
        /// </summary>
        public string UD { get; set; }

        /// <summary>
        /// User Data Length.
        /// </summary>
        public int UDL { get; set; }


        /// <summary>
        /// Extra information to be placed in the UD.
        /// </summary>
        public int UDHLength { get; set; }

        public UDHeader UDHeader { get; set; }

        /// <summary>
        /// UD formatted as semi-octet.
        /// </summary>
        public string RawUD { get; set; }



        #endregion

        /// <summary>
        /// Reads an SMSC field: a length octet that counts the type octet plus the digit octets,
        /// then the type octet. Only types 0x91, 0x81 and 0xD0 are accepted. On any other type it
        /// returns false with the cursor already moved past both octets, so the caller resets it.
        /// </summary>
        internal static bool DecodeSCA(string hexString, ref int nextIndex, out OzTypeOfAddress TypeOfAddress, out string scAddress)
        {
            int scaLength = 0, tos = 0;
            string t;

            scAddress = t = "";
            TypeOfAddress = OzTypeOfAddress.Unknown;
            scaLength = StringHelper.GetIntFromHexString(hexString, ref nextIndex);
            tos = StringHelper.GetIntFromHexString(hexString, ref nextIndex);

            switch (tos)
            {
                case 0x91://145
                    TypeOfAddress = OzTypeOfAddress.International;
                    t = "+";
                    break;
                case 0x81://129 
                    TypeOfAddress = OzTypeOfAddress.National;
                    break;
                case 0xD0://208
                    TypeOfAddress = OzTypeOfAddress.AlphaNumeric;
                    break;
                default:
                    TypeOfAddress = OzTypeOfAddress.Unknown;
                    return false;
            }

            // The type octet is part of scaLength, so scaLength - 1 octets of digits remain.
            t += BCDConverter.DecodeBcdOctetsToSting(hexString.Substring(nextIndex, (scaLength - 1) * 2));
            
            // The end position is computed from the length alone, so the field must start at index
            // 0. A length of 07 puts the cursor at 16, just past 1 + 7 octets.
            nextIndex = (scaLength+1) * 2;

            // An odd digit count is padded with an F semi-octet, and that filler is stripped here.
            if (t.EndsWith("F") || t.EndsWith("f"))
                t = t.Substring(0, t.Length - 1);

            scAddress = t;

            return true;
        }

        /// <summary>
        /// Writes an SMSC field as hex. A null or empty address gives "00" with scaFieldLength 0. A
        /// '+' anywhere marks the address as international, and the first character is then
        /// dropped, so the '+' must lead. The type octet is the enum's numeric value.
        /// </summary>
        internal static string EncodeSCA(string centerAddress,out int scaFieldLength)
        {
            scaFieldLength = 0;       

            if(String.IsNullOrEmpty(centerAddress))
            {
                return "00";
            }
            StringBuilder sb = new StringBuilder();
            string phoneNumber = "";
            OzTypeOfAddress TypeOfAddress = OzTypeOfAddress.Unknown;
            if (centerAddress.Contains('+'))
            {
                phoneNumber = centerAddress.Substring(1);
                TypeOfAddress = OzTypeOfAddress.International;
            }
            else
            {
                TypeOfAddress = OzTypeOfAddress.National;
                phoneNumber = centerAddress;

            }
            // The length octet counts the digit octets plus the type octet, so 11 digits give
            // ceil(5.5) + 1 = 7.
            scaFieldLength = (int)Math.Ceiling(phoneNumber.Length / 2.0) + 1;
            phoneNumber = BCDConverter.EncodeToBcdOctets(phoneNumber);           

            sb.Append(scaFieldLength.ToString("X2"));
            sb.Append(((int)TypeOfAddress).ToString("X2"));
            sb.Append(phoneNumber);
            // The returned length also counts the length octet itself, so 11 digits return 8, the
            // total octets of the field.
            scaFieldLength += 1;
            return sb.ToString();
        }


        /// <summary>
        /// Writes an address field in which, unlike the SMSC field, the length octet counts digits,
        /// not octets. Eleven digits give "0B", then the type octet, then the BCD octets. A '+' is
        /// handled as in EncodeSCA.
        /// </summary>
        internal static string EncodeGeneralAddress(string phoneNumber)
        {
            StringBuilder sb = new StringBuilder();
            string phoneNumberWithoutPlus = "";
            OzTypeOfAddress TypeOfAddress = OzTypeOfAddress.Unknown;
            if (phoneNumber.Contains('+'))
            {
                phoneNumberWithoutPlus = phoneNumber.Substring(1);
                TypeOfAddress = OzTypeOfAddress.International;
            }
            else
            {
                TypeOfAddress = OzTypeOfAddress.National;
                phoneNumberWithoutPlus = phoneNumber;

            }
            int phoneNumberLength = phoneNumberWithoutPlus.Length;
            phoneNumberWithoutPlus= BCDConverter.EncodeToBcdOctets(phoneNumberWithoutPlus);

            sb.Append(phoneNumberLength.ToString("X2"));
            sb.Append(((int)TypeOfAddress).ToString("X2"));
            sb.Append(phoneNumberWithoutPlus);
           
            return sb.ToString();

           
        }
        /// <summary>
        /// Reads an address field whose length octet counts digits. The type-of-number bits decide
        /// whether a '+' is prefixed or whether the data is unpacked as GSM 7-bit text and returned
        /// at once. Either way the cursor ends just past the field.
        /// </summary>
        internal static string DecodeGeneralPhoneNumber(string hexString, ref int nextIndex)
        {
            string phone = "";
            int phoneNumberLen = 0, tos = 0;
            
         
            phoneNumberLen = StringHelper.GetIntFromHexString(hexString, ref nextIndex);
            tos = StringHelper.GetIntFromHexString(hexString, ref nextIndex);
            
            Ton ton = DecodeTypeOfNumber(tos);

            // The digit count is rounded up to an even number of hex characters, so 11 digits read
            // 12 characters, which is six octets including the F pad.
            int dataLen = ((phoneNumberLen % 2 == 0) ? phoneNumberLen : phoneNumberLen + 1);

            switch (ton)
            {
                case Ton.International:
                    phone = "+";
                    break;
                case Ton.Alphanumeric:
                    {
                        phone = ozEncoding.ozPackerSMSPtPPacking.UnPackGSM7BitString(StringHelper.FromHexString(hexString.Substring(nextIndex, dataLen)));
                        nextIndex += dataLen;                        
                        return phone;
                    }
            }
            phone += BCDConverter.DecodeBcdOctetsToSting(hexString.Substring(nextIndex, dataLen));

            nextIndex += dataLen;

            if (phone.EndsWith("F") || phone.EndsWith("f"))
            {
                phone = phone.Substring(0, phone.Length - 1);
            }

            return phone;
        }

       

       

        /// <summary>
        /// Takes bits 6–4 of a type-of-address octet. 0x91 gives 1 (International), 0x81 gives 0
        /// (Unknown) and 0xD0 gives 5 (Alphanumeric).
        /// </summary>
        internal static Ton DecodeTypeOfNumber(int typeofaddressfield)
        {
            int ton = (typeofaddressfield & 0x70) >> 4;

            switch (ton)
            {
                case 1:
                    return Ton.International;
                case 2:
                    return Ton.NationalNumber;
                case 3:
                    return Ton.NetworkSpecificNumber;
                case 4:
                    return Ton.SubscriberNumber;
                case 5:
                    return Ton.Alphanumeric;
                case 6:
                    return Ton.AbbreviatedNumber;
                case 7:
                    return Ton.ReservedForExtension;
                default :
                    return Ton.Unknown;
            }

           
        }

        /// <summary>
        /// Reads a seven-octet timestamp. The first six octets are year, month, day, hour, minute
        /// and second, and the year is offset by 2000. The seventh octet is the time zone in
        /// quarter hours.
        /// </summary>
        protected void DecodeDateTime(string data, out TimeSpan timezone, out DateTime time, ref int nextIndex)
        {
            int dateLen = 0;

            int year = 2000 + BCDConverter.GetIntFromBCDString(data, ref  nextIndex);
            int month = BCDConverter.GetIntFromBCDString(data, ref nextIndex);
            int day = BCDConverter.GetIntFromBCDString(data, ref nextIndex);
            int hour = BCDConverter.GetIntFromBCDString(data, ref nextIndex);
            int minute = BCDConverter.GetIntFromBCDString(data, ref nextIndex);
            int second = BCDConverter.GetIntFromBCDString(data, ref nextIndex);
            int zoneOctet = StringHelper.GetIntFromHexString(data, ref nextIndex);
            // The zone octet is read as plain hex, so its semi-octets are swapped back. Octet 0x21
            // gives tens 1 and units 2, which is 12 quarter hours or +180 minutes.
            int zone = (zoneOctet & 0x07) * 10 + ((zoneOctet >> 4) & 0x0F);

            nextIndex += dateLen;

            int signed = 1;
            // Bit 3 of the octet's low semi-octet carries the sign. The rest counts quarter hours,
            // so 8 gives +120 minutes.
            if ((zoneOctet & 0x08) != 0)
            {
                signed = -1;
                zone &= 0x7f;
            }
            //GMT 

            timezone = new TimeSpan(0, signed * (zone * 15), 0);


            try
            {
                time = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Local);
                // Subtracting the PDU's zone offset gives UTC, and adding the machine's current
                // UTC offset gives local time. For example, 10:00 at +180 minutes on a +60 machine
                // becomes 08:00.
                time = time.AddMinutes((DateTime.Now - DateTime.UtcNow).TotalMinutes - signed * (zone * 15));
            }
            catch
            {
                // Fields that form no valid date, such as month 0, fall back to the current local
                // time instead of throwing.
                time = DateTime.Now;
            }


        }

        /// <summary>
        /// Reads the two-character octet it is given, moves the cursor one octet and returns the
        /// value as decimal text, so "1A" gives "26".
        /// </summary>
        protected static string DecodeMessageRefernce(string pduType,ref int nextIndex)
        {
          
            var value = StringHelper.GetIntFromHexByte(pduType);

            nextIndex += 2;

            return value.ToString();
        }

        /// <summary>
        /// Stores one octet as PID and moves the cursor one octet. The caller must pass the octet
        /// found at the cursor.
        /// </summary>
        protected void DecodePID( string pidOctet, ref int nextIndex)
        {
            PID = StringHelper.GetIntFromHexByte(pidOctet);

            nextIndex += 2;
        }
       

        /// <summary>
        /// The flag lets a subclass return its hex with or without the SMSC field. TotalLength and
        /// PduDataLength pass opposite values.
        /// </summary>
        public abstract string ToString(bool excludeSmscData);
    }
}
