/*
 * SMPP address triple (TON, NPI, address) that keeps two forms: Address, which may carry a '+',
 * and RawAddress, the form written to the wire without '+'. Decode reads a TON byte, an NPI byte
 * and a null-terminated string, then uses the decoding constructor. The string constructors derive
 * TON from the '+' and strip it for RawAddress. GetBytes writes the TON byte, the NPI byte and
 * RawAddress with its terminator.
 */
using System.IO;
using System.Linq;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    internal class GeneralAddress
    {
        private string _address;
        public Ton Ton { get; set; }
        public NPI Npi { get; set; }
        public string RawAddress { get; private set; }

        public string Address
        {
            get { return this._address; }
            private set
            {
                this._address = value;
                // A '+' anywhere in the string, not only at the start, sets TON to International,
                // and every assignment to Address overwrites Ton.
                if (this._address.Contains('+'))
                {
                    this.Ton = Ton.International;
                }
                else
                {
                    this.Ton = Ton.Unknown;
                }
            }
        }

        /// <summary>
        /// Used when decoding; TON is taken from the wire after SetAddress, whose Address setter
        /// guesses it from the "+" the way an address being encoded needs.
        /// </summary>
        public GeneralAddress(Ton ton, NPI npi, string rawAddewss)
        {
            this.Npi = npi;
            this.RawAddress = rawAddewss;
            this.SetAddress(rawAddewss, ton);
            this.Ton = ton;
        }

        public GeneralAddress(string address, NPI npi)
        {
            this.Address = address;
            this.Npi = npi;
            this.SetRawAddress(address);
        }

        public GeneralAddress(string address)
        {
            this.Address = address;
            this.Npi = NPI.ISDN;
            this.SetRawAddress(address);
        }

        private void SetAddress(string rawAddress, Ton ton)
        {
            // Example: TON International with raw "4712345678" gives Address "+4712345678", while
            // RawAddress stays as it was read.
            if (ton == Ton.International && !rawAddress.StartsWith("+"))
            {
                this.Address = "+" + rawAddress;
            }
            else
            {
                this.Address = rawAddress;
            }
        }

        private void SetRawAddress(string address)
        {
            // Overwrites Ton a second time from the same '+' test. For example, "+4712345678"
            // leaves Address as "+4712345678" and RawAddress as "4712345678".
            this.Ton = (Ton)(address.Contains("+") ? 1 : 0);
            this.RawAddress = address.Replace("+", "");
        }


        public byte[] GetBytes()
        {
            MemoryStream stream = new MemoryStream();
            stream.WriteByte((byte)Ton);
            stream.WriteByte((byte)Npi);
            // An empty RawAddress still encodes as one zero byte, so the output is never shorter
            // than three bytes.
            byte[] addressBytes = SmppPduHelper.GetBytesFromCString(this.RawAddress);
            stream.Write(addressBytes, 0, addressBytes.Length);
            return stream.ToArray();
        }

        internal static GeneralAddress Decode(byte[] bodydata, ref int nextIndex)
        {
            var ton = (Ton)Bigendian.Getbyte(bodydata, ref nextIndex);
            var npi = (NPI)Bigendian.Getbyte(bodydata, ref nextIndex);
            var rawAddress = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
            return new GeneralAddress(ton, npi, rawAddress);
        }
    }
}
