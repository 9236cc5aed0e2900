/*
 * Parses an SMS-DELIVER PDU from hex into its fields and keeps the whole input as RawData, which
 * both ToString overloads return and Equals compares. Decode expects nextIndex already past the
 * SMSC field and walks the fields in order: first-octet flags, originator address, PID, coding
 * scheme, SMSC timestamp, then user data. Text is decoded only when the coding scheme is a
 * GeneralDataCoding with alphabet 0 (GSM 7-bit) or 2 (UCS2 as hex). Other schemes leave UD unset,
 * but RawUD still holds the undecoded data.
 */
using System;
using System.Linq;
using BrireRex.SmsProtocols.Gsm.Pdus.Types;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    class SmsPduDeliver : SMSPdu
    {
        /// <summary>
        /// Decode from GSM 
        /// </summary>
        public static SmsPduDeliver Decode(string data,string sca, int nextIndex)
        {
            SmsPduDeliver pduDeliver = new SmsPduDeliver();
          
            // RawData is the whole input, SMSC field included, not just the part after nextIndex.
            pduDeliver.RawData = string.Copy(data);
            pduDeliver.SCA = sca;

            pduDeliver.DecodePduTypeOctet(data.Substring(nextIndex, 2),ref nextIndex);
            pduDeliver.OriginatorAddress = DecodeGeneralPhoneNumber(data, ref nextIndex);
                        
            pduDeliver.DecodePID(data.Substring(nextIndex, 2),  ref nextIndex);
            pduDeliver.DCS = DataCodingScheme.Decode((byte)(StringHelper.GetIntFromHexString(data, ref nextIndex)));

            TimeSpan t;
            DateTime dt;
            pduDeliver.DecodeDateTime(data, out t, out dt, ref nextIndex);

            pduDeliver.SentTimeZone = t;
            pduDeliver.SentTime = dt;
            // ReceiveTime is the local clock at decode time and is not read from the PDU.
            pduDeliver.ReceiveTime = DateTime.Now;

            pduDeliver.DecodeUD(data, ref nextIndex);

            return pduDeliver;
        }
        #region Properties

        /// <summary>
        /// Origin of the message 
        /// </summary>
        public string OriginatorAddress { get; set; }

       


        /// <summary>
        /// Request to reply to this message.
        /// </summary>
        public bool RP { get; set; }

        /// <summary>
        /// Indicated User Data Header Included
        /// </summary>
        public bool UDHI { get; set; }


        /// <summary>
        /// Status Report Indication
        /// </summary>
        public bool SRI { get; set; }

      



        /// <summary>
        /// More Message To Send
        /// </summary>
        public bool MMS { get; set; }

        /// <summary>
        /// TimeStamp of the SMSC to be removed
        /// </summary>
        public DateTime SCTS { get; set; }

        /// <summary>
        /// What decoding message has
        /// </summary>
        public DataCodingScheme DCS { get; set; }

      

       
        #endregion

        /// <summary>
        /// Keeps bit 7 (reply path), bit 6 (header present), bit 5 (status report) and bit 2 (more
        /// messages). For example, 0x44 sets UDHI and MMS.
        /// </summary>
        void DecodePduTypeOctet(string pduType, ref int nextIndex)
        {

            var value = StringHelper.GetIntFromHexByte(pduType);

            
            RP = (value & 0x80) > 0;
            UDHI = (value & 0x40) > 0;
            SRI = (value & 0x20) > 0;
            MMS = (value & 0x04) > 0;

            nextIndex += 2;
        }
      

        /// <summary>
        /// UDL is read but not used to trim the data: RawUD is everything after the length octet,
        /// header included. The header is decoded only when UDHI is set, and the offsets below skip
        /// it inside RawUD.
        /// </summary>
        protected void DecodeUD(string data, ref int nextIndex)
        {
            UDL = StringHelper.GetIntFromHexString(data, ref nextIndex);

            RawUD = data.Substring(nextIndex);

            if (DCS is GeneralDataCoding)
            {
                GeneralDataCoding dcs = DCS as GeneralDataCoding;


                if (UDHI)
                {
                    // This moves the cursor past the header, but RawUD was taken before the move,
                    // so it still starts with the header.
                    this.UDHeader = UDHeader.Decode(data, ref nextIndex);

                }

                switch (dcs.Alphabet)
                {
                    case 0x00:
                        {

                            if (UDHI)
                            {
                                // For a 5-octet header, 6 octets are 48 bits, and (48 + 6) / 7
                                // rounds that up to 7 septets skipped.
                                string _septetsStr = TextDataConverter.OctetsToSeptetsStr(RawUD);
                                // Skips the septets covered by the header octets, including the
                                // length octet and any fill bits up to the next septet boundary.
                                UD = _septetsStr.Substring(((this.UDHeader.UdHeaderLength + 1) * 8 + 6) / 7);
                               
                            }
                            else
                                UD = TextDataConverter.OctetsToSeptetsStr(RawUD);

                            UD = ozEncoding.ozEncoding.GSM7bit.GetDecodedString(UD);

                            // A leading '@', the character a zero septet decodes to, is removed
                            // even when it belongs to the text.
                            if (UD.StartsWith("@"))
                                UD = UD.Substring(1);

                            break;
                        }

                    case 0x02:
                        {
                            // Skips the header octets plus the length octet as hex characters, so
                            // a 5-octet header skips 12 characters.
                            if (UDHI)
                                UD = RawUD.Substring((this.UDHeader.UdHeaderLength + 1) * 2);
                            else
                                UD = RawUD;

                            //decode ucs bytes.
                            UD = StringHelper.DecodeUcs2HexText(UD);
                          
                        }
                        break;
                }
            }
        }


        public override string ToString()
        {
            return RawData;
        }

        public override string ToString(bool excludeSmscData)
        {
            return RawData;
        }

        /// <summary>
        /// Two deliver PDUs are equal only when their raw hex strings match exactly, SMSC field
        /// included.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            SmsPduDeliver pdu = obj as SmsPduDeliver;

            if (pdu != null)
            {
                return (pdu.RawData == this.RawData);
            }
            else
            {
                return false;
            }
        }
    }

}
