/*
 * Base class for user data header information elements. Each element has an identifier, a data
 * length and hex data, which subclasses supply through GetData and DecodeValue. ToString produces
 * the hex encoding identifier, length, then data, and GetBytes emits only the two header bytes.
 */
using System.Text;
using System.IO;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    public abstract class UDHInformationElement
    {
        public int IEIdentifier;

        public int IEDataLength;

        protected string IEData;

        /// <summary>
        /// Virtual
        /// </summary>
        public virtual string GetData()
        {
            return IEData;
        }

        public int GetIETotalLength()
        {
            // The two bytes added are the identifier and length bytes; for example, a three-byte
            // concatenation element totals five bytes.
            return 2 + IEDataLength;
        }
        public override string ToString()
        {
            string data = GetData();

            StringBuilder sb = new StringBuilder();
            sb.Append(IEIdentifier.ToString("X2"));
            sb.Append(IEDataLength.ToString("X2"));
            sb.Append(data);
            return sb.ToString();
        }

        public abstract void DecodeValue(string hexString);

        public virtual byte[] GetBytes()
        {
            MemoryStream stream = new MemoryStream();

            stream.WriteByte((byte) IEIdentifier);
            stream.WriteByte((byte)IEDataLength);
            return stream.ToArray();
        }
    }
}
