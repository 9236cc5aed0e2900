namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    /// <summary>
    /// The TP-DCS octet (GSM 03.38, section 4): the coding group in the high bits chooses the subclass.
    /// </summary>
    abstract class DataCodingScheme
    {
        protected DataCodingScheme(byte dcs)
        {
            Value = dcs;
        }

        public byte Value { get; private set; }

        public static DataCodingScheme Decode(byte dcs)
        {
            if ((dcs & 0x80) == 0)
                return new GeneralDataCoding(dcs); // 0xxx xxxx: general data coding
            if ((dcs & 0xF0) == 0xF0)
                return new MessageCoding(dcs); // 1111 xxxx: data coding / message class
            return new ReservedCodingGroup(dcs); // reserved and message waiting groups
        }
    }
}
