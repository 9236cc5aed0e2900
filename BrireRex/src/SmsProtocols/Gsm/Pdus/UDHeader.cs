/*
 * Holds a user data header as an ordered list of information elements. The list is filled either
 * by AddIE when composing a message or by Decode when parsing one, and ToString turns it back into
 * hex with a leading length octet. UdHeaderLength counts the octets after that length octet, and
 * TotalHeaderLength adds the length octet itself. ToString recomputes the length from the elements
 * rather than reading UdHeaderLength.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrireRex.SmsProtocols.Gsm.Pdus.Types;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    public class UDHeader
    {
        /// <summary>
        /// Order matters: elements are written out in the order they were added or parsed.
        /// </summary>
        private readonly List<UDHInformationElement> informationElements;
        private int _headerLength;

        public int TotalHeaderLength
        {
            // One element totalling 5 octets gives UdHeaderLength 5 and a total of 6.
            get { return UdHeaderLength + 1; }
        }
        public int UdHeaderLength { get; set; }

        public UDHeader()
        {
            informationElements = new List<UDHInformationElement>();
        }

        public void AddIE(UDHInformationElement element)
        {
            informationElements.Add(element);
            // The header length grows by each element's full size, including its identifier and
            // length octets.
            UdHeaderLength += element.GetIETotalLength();
        }

        public void RemoveIE(UDHInformationElement element)
        {
            informationElements.Remove(element);
        }
        /// <summary>
        /// Returns the live list, so elements added through it do not update UdHeaderLength.
        /// </summary>
        public List<UDHInformationElement> GetHeaderList()
        {
            return informationElements;
        }

        public UDHIEConcatenatedShortMessage GetMultipartHeader()
        {

            // Returns the first element that is a UDHIEConcatenatedShortMessage, or null when
            // there is none.
            return informationElements.FirstOrDefault(item => item is UDHIEConcatenatedShortMessage) as UDHIEConcatenatedShortMessage;

        }

        /// <summary>
        /// Reads the length octet, takes that many octets as a separate string and leaves the outer
        /// cursor just past the header. Elements are then parsed with their own cursor as
        /// identifier, length and data. Identifier 0x00 maps to the 8-bit concatenation element and
        /// 0x08 to the 16-bit one. All others, 0x03 included, are kept as UDHIENotSupported with
        /// their identifier.
        /// </summary>
        public static UDHeader Decode(string hexString, ref int nextIndex)
        {
            UDHeader udh = new UDHeader();
           
            int udhl = StringHelper.GetIntFromHexString(hexString, ref nextIndex);
            string str = StringHelper.GetBytesStringCount(hexString, ref nextIndex, udhl);

            udh.UdHeaderLength = udhl;
            int nextIndexUdHeader = 0;
             
            // A declared length above 140 octets parses no elements, though the length is still
            // stored.
            while ( nextIndexUdHeader < str.Length  && udhl <= 140)
            {
                var IEI = StringHelper.GetIntFromHexString(str, ref nextIndexUdHeader);
                var IEDl = StringHelper.GetIntFromHexString(str, ref nextIndexUdHeader);
                string IEData =  StringHelper.GetBytesStringCount ( str,ref  nextIndexUdHeader , IEDl);

                UDHInformationElement iei;

                switch (IEI)
                {
                    case 0x00:
                        iei = new UDHIEConcatenatedShortMessage();
                        iei.DecodeValue(IEData);
                        break;
                    case 0x08:
                        
                        iei = new UDHIEConcatenatedShortMessage16bitRef();
                        iei.DecodeValue(IEData);
                        
                        break;
                    case 0x03:
                        iei = new UDHIENotSupported(0x03);
                        iei.DecodeValue(IEData);
                        break;
                    default:

                        iei = new UDHIENotSupported(IEI);
                        iei.DecodeValue(IEData);


                        break;                    

                }

                if (iei != null)
                {
                    udh.informationElements.Add(iei);
                }
               
            }
            

            return udh;
        }

        /// <summary>
        /// An empty list gives "". Otherwise the element hex strings are joined and prefixed with
        /// their summed length, so elements totalling 5 octets get "05" in front.
        /// </summary>
        public override string ToString()
        {
            if (informationElements.Count == 0)
                return "";
            else
            {
                int totalLength=0;

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < informationElements.Count; i++)
                {
                    var iestr = informationElements[i].ToString();
                    sb.Append(iestr);
                    totalLength += informationElements[i].GetIETotalLength();
                }

                sb.Insert(0, totalLength.ToString("X2"));
                
                return sb.ToString();

            }
        }

        /// <summary>
        /// Returns null rather than an empty array when the header has no elements.
        /// </summary>
        public byte[] GetBytes()
        {
            string hexString = this.ToString();
            if (String.IsNullOrEmpty(hexString))
                return null;
            return StringHelper.GetBytesFromHexStringFast(hexString);
        }
       

        


    }
}
