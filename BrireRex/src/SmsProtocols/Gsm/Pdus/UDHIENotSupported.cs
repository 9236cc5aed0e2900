namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    /// <summary>
    ///  Class for a message information element which is not supported.
    /// </summary>
    public class UDHIENotSupported : UDHInformationElement
    {

        /// <summary>
        /// Create a new unsupported message information element.
        /// </summary>
        /// <param name="identifier">The identifier of the message information element</param>
        public UDHIENotSupported(int identifier)
        {
            // The identifier is kept so the element stays identifiable in the header list.
            IEIdentifier = identifier;
        }



        /// <summary>
        /// Decode a unsupported message.
        /// </summary>
        /// <see cref="UDHInformationElement.DecodeValue"/>
        ///
        /// <param name="hexString">Message information element encoded as a hexstring.</param>
        public override void DecodeValue(string hexString)
        {
            //n/a
        }

        /// <summary>
        /// Returns Hexadecimal string for current instance.
        /// </summary>
        /// <returns>Hexadecimal string</returns>
        public override string GetData()
        {
            // Uses the base rendering. DecodeValue stores nothing, so the element data read from
            // the PDU is not kept here.
            return base.GetData();
        }
    }
}
