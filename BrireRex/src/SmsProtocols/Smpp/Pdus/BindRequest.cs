using System;
using System.IO;
using BrireRex.Log;
using BrireRex.Utils;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Shared body layout for the three bind variants: system id, password, system type, version,
    /// TON, NPI and address range, in that order.
    /// </summary>
    public abstract class BindRequest : RequestPdu
    {
        #region Public properties

        /// <summary>
        /// Sme_Id
        /// Used for Authorisation
        /// </summary>
        public string SystemId { get; set; }

        /// <summary>
        /// Password for authorisation.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// System_type
        /// </summary>
        public string SystemType { get; set; }

        /// <summary>
        /// Sme_version / Interface_version
        /// Must be 52
        /// </summary>
        public byte Version { get; set; }

        /// <summary>
        /// Ton_Addr_ton
        /// </summary>
        public Ton Ton { get; set; }

        /// <summary>
        /// Npi_Addr_Npi
        /// </summary>
        public NPI Npi { get; set; }

        /// <summary>
        /// Address_Range
        /// </summary>
        public string AddressRange { get; set; }

        #endregion

        /// <summary>
        /// Defaults give a usable bind with empty credentials; 0x34 is decimal 52, the version the
        /// property comment requires.
        /// </summary>
        internal BindRequest(PduHeader header) : base(header)
        {
            this.SystemId = "";
            this.Password = "";
            this.Version = 0x34;
            this.SystemType = "smpp";
            this.Ton = Ton.Unknown;
            this.Npi = NPI.Unknown;
            this.AddressRange = "";
        }

        protected override void DecodeBody(byte[] bodydata)
        {
            // Seven bytes is the smallest valid body: four empty C strings (one terminator each)
            // plus three single-byte fields.
            if (bodydata.Length < 7)
            {
                throw new ArgumentException("BindRequest requires at least 7 bytes for body parameters");
            }

            // Fields are read in the exact wire order; each read advances nextIndex past what it
            // consumed.
            var nextIndex = 0;
            this.SystemId = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
            this.Password = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
            this.SystemType = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
            this.Version = Bigendian.Getbyte(bodydata, ref nextIndex);
            this.Ton = (Ton)Bigendian.Getbyte(bodydata, ref nextIndex);
            this.Npi = (NPI)Bigendian.Getbyte(bodydata, ref nextIndex);
            this.AddressRange = SmppPduHelper.GetCOctetString(bodydata, ref nextIndex);
        }

        public override string ToString()
        {
            return string.Format("SystemId: {0}, Password: {1}, SystemType: {2}, Version: {3}, Ton: {4}, NPI: {5}, AddressRange: {6}",
                                                   this.SystemId, this.Password, this.SystemType, this.Version, this.Ton, this.Npi, this.AddressRange);
        }

        /// <summary>
        /// Writes the body first so its length is known, then adds it to the header length before
        /// the header is serialised.
        /// </summary>
        public override byte[] GetBytes()
        {
            var bodystream = new MemoryStream();

            /*
             * From the SMPP protocol Bind_Transmitter request:
             * Sme_Id; Sme Transmitter identification. This parameter must be populated with a 
             * valid identifier which was pre-arranged with the Message Center for use with this SMPP service.
             * In cases where access to the Message Center is via an SMPP Aggregator then this field must contain a 
             * valid Aggregator identifier as negotiated between the Message Center and the Aggregator.
             */
            var systemId = SmppPduHelper.GetBytesFromCString(this.SystemId);
            bodystream.Write(systemId, 0, systemId.Length);
			
            /*
             * Password: Identification / authentication mechanism. This parameter must be populated 
             * with a valid password which was pre-negotiated with the MC for use with this SMPP service.
             */
            var password = SmppPduHelper.GetBytesFromCString(this.Password);
            bodystream.Write(password, 0, password.Length);
			
            // An empty string still writes one zero byte, keeping the field present on the wire.
            var systemType = SmppPduHelper.GetBytesFromCString(this.SystemType);
            bodystream.Write(systemType, 0, systemType.Length);
            bodystream.WriteByte(this.Version);
            bodystream.WriteByte((byte)this.Ton);
            bodystream.WriteByte((byte)this.Npi);
            var addressRangge = SmppPduHelper.GetBytesFromCString(this.AddressRange);
            bodystream.Write(addressRangge, 0, addressRangge.Length);

            // This adds to CommandLength rather than setting it, so calling GetBytes twice on one
            // instance grows the length each time.
            this.PduHeader.CommandLength += (uint)bodystream.Length;
            var headerBytes = this.PduHeader.GetBytes();

            // Example: header 16 plus a body of 20 bytes gives a 36-byte PDU, header at offset 0
            // and body at 16.
            var pdubytes = new byte[this.PduHeader.CommandLength];
            Array.Copy(headerBytes, pdubytes, headerBytes.Length);
            Array.Copy(bodystream.ToArray(), 0, pdubytes, headerBytes.Length, bodystream.Length);
            return pdubytes;
        }
    }
}
