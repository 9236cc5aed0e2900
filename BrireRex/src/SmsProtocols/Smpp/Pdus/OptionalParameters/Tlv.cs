/*
 * Models an SMPP optional parameter as tag, length and value, with subclasses that build or read
 * specific tags. Decode reads one TLV at nextIndex and picks a subclass for four known tags,
 * falling back to the plain Tlv. GetBytes writes the tag, then the Length property, then the bytes
 * from GetVauleBytes, so Length must agree with those bytes.
 */
using System;
using System.Linq;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters
{
    public class Tlv
    {
        public Tag Tag { get; set; }
        public UInt16 Length {get;set;}
       public byte[] Value {get;set;}

        public virtual string GetValueAsString()
       {
           return StringHelper.BytesToHex(this.Value);
       }
        public Tlv(Tag tag)
        {
            this.Tag = tag;
        }

        /// <summary>
        /// Reads a two-byte tag and a two-byte length, then copies that many value bytes and moves
        /// nextIndex past the whole TLV. For example, 12 34 00 02 AB CD gives tag 0x1234, Length 2
        /// and value AB CD, and nextIndex advances by 6.
        /// </summary>
        public static Tlv Decode(byte[] bodydata, ref int nextIndex)
        {
            string codedData = StringHelper.BytesToHex(bodydata);
            string pdufullString = string.Copy(codedData);
            codedData = codedData.Substring(nextIndex * 2);

            Tlv tlv;
            
            //first byte pair is tag
            Tag tag = (Tag)Bigendian.BigendianToUInt16(bodydata, ref nextIndex);

            //next byte pair is length
            codedData = pdufullString.Substring(nextIndex );
            switch (tag)
            {
                case Tag.TLV_additional_status_info_text:
                    tlv = new TlvAdditionalStatusInfoText();
                    break;
                case Tag.TLV_sar_msg_ref_num:
                    tlv = new TlvSarMsgRefNumber();
                    break;
                case Tag.TLV_sar_segment_seqnum:
                    tlv = new TlvSarSegmentSeqnum();
                    break;
                case Tag.TLV_sar_total_segments:
                    tlv = new TlvSarTotalSegments();
                    break;
                default :
                    tlv = new Tlv(tag);
                    break;
            }
            tlv.Length = Bigendian.BigendianToUInt16(bodydata, ref nextIndex);
            codedData = pdufullString.Substring(nextIndex );
            // A length running past the end of the data is cut to the bytes that remain: a
            // declared 10 with 3 bytes left gives Length 3, so the value never reads out of range.
            if (tlv.Length > bodydata.Length - nextIndex)
                tlv.Length = (ushort)(bodydata.Length -nextIndex);
            //get value (next x bytes)
            tlv.Value = new byte[tlv.Length];
            Array.Copy(bodydata, nextIndex, tlv.Value, 0, tlv.Length);
            nextIndex += tlv.Length;
            codedData = pdufullString.Substring(nextIndex);

            return tlv;
        }
        
        public virtual byte[] GetBytes()
        {
            var ms = new System.IO.MemoryStream();
            byte[] tmpar = Bigendian.GetBigendianBytes((UInt16)Tag);
            ms.Write(tmpar,0,tmpar.Length);
            // The written length comes from the Length property, not from the value array, so a
            // subclass that changes the value bytes must keep Length in step.
            tmpar = Bigendian.GetBigendianBytes(Length);
            ms.Write(tmpar, 0, tmpar.Length);

            byte[] valuebytes = GetVauleBytes();

            ms.Write(valuebytes, 0, valuebytes.Length);
            return ms.ToArray();
        }

        public virtual byte[] GetVauleBytes()
        {
            return this.Value;
        }
    }
    class TlvMessagePayload : Tlv
    {
        public TlvMessagePayload()
            : base(Tag.TLV_message_payload)
        {
        }
        public TlvMessagePayload(byte[] userData)
            : this()
        {
            // Length is cast to ushort, so a payload over 65535 bytes writes a wrapped length
            // while Value keeps every byte.
            Length = (ushort)userData.Length;
            Value = userData;
        }
    }

    class TlvSarMsgRefNumber : Tlv
    {
        public TlvSarMsgRefNumber()
            : base(Tag.TLV_sar_msg_ref_num)
        {
        }
        public TlvSarMsgRefNumber(ushort refnumber)
            : this()
        {
            // Stores the reference number as two bytes with Length 2.
            Value = Bigendian.GetBigendianBytes(refnumber);
            Length = 2;
        }
        public int getReferenceNumber()
        {
            return Bigendian.BigendianToUInt16(Value, 0);
        }
    }
    class TlvSarSegmentSeqnum : Tlv
    {
        public TlvSarSegmentSeqnum()
            : base(Tag.TLV_sar_segment_seqnum)
        {
        }
        public TlvSarSegmentSeqnum(byte seqnum)
            : this()
        {
            Value = new byte[] { seqnum };
            Length = 1;
        }
        public int getSeqNumber()
        {
            // Reads the first value byte, so a decoded TLV with an empty value throws here; the
            // same holds for getTotalNumberOfSegments.
            return Value[0];
        }
    }
    class TlvSarTotalSegments : Tlv
    {
        public TlvSarTotalSegments()
            : base(Tag.TLV_sar_total_segments)
        {
        }
        public TlvSarTotalSegments(byte totalsegments)
            : this()
        {
            Value = new byte[]{totalsegments};
            Length = 1;
        }
        public int getTotalNumberOfSegments()
        {
            return Value[0];
        }
    }

    class TlvAdditionalStatusInfoText : Tlv
    {
        public TlvAdditionalStatusInfoText()
            : base(OptionalParameters.Tag.TLV_additional_status_info_text)
        {
        }

       public override string GetValueAsString()
        {
            int i=0;
            // Reads the value as a NUL-terminated string from offset 0.
            return SmppPduHelper.GetCOctetString(this.Value, ref i);
        }
       /// <summary>
       /// Appends a zero terminator to the value unless it already ends with one. The written
       /// Length comes from the Length property, which must count this extra byte.
       /// </summary>
       public override byte[] GetVauleBytes()
       {
           if (Value.Length > 0 && Value[Value.Length - 1] == 0)
               return Value;
           byte[] ret = new byte[Value.Length + 1];
           Array.Copy(Value, ret, Value.Length);
           return ret;
       }
    }
}
