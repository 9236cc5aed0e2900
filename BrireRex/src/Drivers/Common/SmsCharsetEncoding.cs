namespace BrireRex.Drivers.Common
{
    /// <summary>
    /// Undefined is zero, so an uninitialised field reads as Undefined, not as GSM7Bit.
    /// </summary>
    public enum SmsCharsetEncoding
    {
        Undefined,
        GSM7Bit,
        Iso88591,
        UTF8,
        UCS2,
        Binary,
        /// <summary>
        /// IA5/CCITT No.5/US-ASCII using El European Variable
        /// </summary>
        IA5_AT,
        /// <summary>
        /// IA5/CCITT No.5/US-ASCII using El European varaiable
        /// </summary>
        IA5_AO
    }
}
