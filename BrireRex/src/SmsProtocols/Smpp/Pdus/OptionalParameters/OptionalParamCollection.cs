/*
 * Holds SMPP optional parameters keyed by tag, with at most one TLV per tag. Decode fills the
 * collection from the tail of a PDU body, GetBytes writes the TLVs back out, and the lookup
 * helpers read values or turn the three sar_* TLVs into a GSM concatenation header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BrireRex.Log;
using BrireRex.SmsProtocols.Gsm.Pdus;

namespace BrireRex.SmsProtocols.Smpp.Pdus.OptionalParameters
{
    public class OptionalParamCollection
    {
        public Dictionary<Tag, Tlv> Tlvs { get; set; }

        public OptionalParamCollection()
        {
            this.Tlvs = new Dictionary<Tag, Tlv>();
        }

        //// Guard for edge case where the optional parameter collection is corrupted.
        public static OptionalParamCollection Decode(byte[] bodyData, ref int nextIndex)
        {
            var paramcollection = new OptionalParamCollection();

            // Reads on while at least five bytes remain from nextIndex. For example, a 12-byte
            // body decodes TLVs only while nextIndex <= 7, and fewer trailing bytes are left
            // unread. The loop ends only because Tlv.Decode advances nextIndex.
            var skimData = bodyData.Length - 5;
            while (nextIndex <= skimData)
            {
                var tlv = Tlv.Decode(bodyData, ref nextIndex);
                try
                {
                    // A repeated tag makes Dictionary.Add throw; the exception is swallowed, so
                    // the first TLV with that tag is kept and decoding continues.
                    paramcollection.Tlvs.Add(tlv.Tag, tlv);
                }
                catch (Exception)
                {
                }
            }

            return paramcollection;
        }

        public byte[] GetBytes()
        {
            var originalleMsgStream = new MemoryStream();
            // TLVs are written in the dictionary's enumeration order, which the dictionary does
            // not promise to match the order they were added.
            foreach (var param in this.Tlvs)
            {
                var tlvdata = param.Value.GetBytes();
                originalleMsgStream.Write(tlvdata, 0, tlvdata.Length);
            }
            return originalleMsgStream.ToArray();
        }

        public bool AddTlv(Tlv tlv)
        {
            // A duplicate tag is refused and the existing TLV is kept; ReplaceIfPresence is the
            // call that overwrites.
            if (this.Tlvs.ContainsKey(tlv.Tag))
            {
                return false;
            }

            this.Tlvs.Add(tlv.Tag, tlv);
            return true;
        }

        /// <summary>
        /// Replaces or adds the tlv if it is not present.
        /// </summary>
        /// <param name="tlv"></param>
        public void ReplaceIfPresence(Tlv tlv)
        {
            // Remove does nothing when the tag is absent, so this method also covers the plain
            // add.
            this.Tlvs.Remove(tlv.Tag);
            this.Tlvs.Add(tlv.Tag, tlv);
        }

        public bool Contains(Tag tag)
        {
            return this.Tlvs.ContainsKey(tag);
        }

        public string GetSpecificTlvValueString(Tag tag)
        {
            Tlv tlv;
            if (this.Tlvs.TryGetValue(tag, out tlv))
            {
                return tlv.GetValueAsString();
            }
            // A missing tag yields an empty string rather than null.
            return "";
        }

        public bool SarTlvsContains()
        {
            Tlv tlv;
            if (this.Tlvs.TryGetValue(Tag.TLV_sar_msg_ref_num, out tlv) &&
                this.Tlvs.TryGetValue(Tag.TLV_sar_total_segments, out tlv) &&
                this.Tlvs.TryGetValue(Tag.TLV_sar_segment_seqnum, out tlv))
            {
                return true;
            }

            return false;
        }

        public UDHIEConcatenatedShortMessage ConvertSARToUDHIConcatenatedShortMessage()
        {
            Tlv tlv;
            if (this.Tlvs.TryGetValue(Tag.TLV_sar_msg_ref_num, out tlv))
            {
                // Each TLV is cast to its concrete sar type, so a TLV of another class stored
                // under one of these tags throws InvalidCastException; if any of the three tags is
                // missing, the method returns null.
                var sarMsgRefNumTlv = (TlvSarMsgRefNumber)tlv;
                var referenceNumber = sarMsgRefNumTlv.getReferenceNumber();

                if (this.Tlvs.TryGetValue(Tag.TLV_sar_total_segments, out tlv))
                {
                    var totalSegments = ((TlvSarTotalSegments)tlv).getTotalNumberOfSegments();
                    if (this.Tlvs.TryGetValue(Tag.TLV_sar_segment_seqnum, out tlv))
                    {
                        var partNumber = ((TlvSarSegmentSeqnum)tlv).getSeqNumber();
                        
                        return new UDHIEConcatenatedShortMessage(referenceNumber, partNumber, totalSegments);
                    }
                }
            }

            return null;
        }
    }
}
