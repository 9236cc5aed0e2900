using System;

namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    /// <summary>
    /// Each value is one whole data_coding code, so compare by equality. Latin1, which is 3, equals
    /// ASCII | Octet1, and UCS2 is 8.
    /// </summary>
    [Flags]
    public enum DataCoding : byte
    {
        SMSCDefault = 0,
        ASCII = 1, //7-bit ASCII - same as GSM's default alphabet - except anything above 127 will be the '?' character
        Octet1 = 2, //8-bit - generally used for binary content (this goes straight out as-is)
        Latin1 = 3, //8-bit latin1 - western europe - like Windows 1252/ISO 8859-1?
        Octet2 = 4,
        JIS = 5, //JIS = Japanese
        Cyrllic = 6,
        Latin_Hebrew = 7,
        UCS2 = 8, //Unicode UCS-2 (2 bytes per char)
        MusicCodes = 10,
        ExtendedKanji = 13,	// (JIS X 0212-1990)
        KS_C_5601 = 14,
        Pictogram = 9,
        GMS_MessageClass = 240,
        GSM_MWI_1 = 192,
        GSM_MWI_2 = 208

    }
}
