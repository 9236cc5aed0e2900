/*
 * Audio codec identifiers. Static RTP payload numbers are used where one exists, dynamic-range
 * numbers for the others, and negatives for Unknown and PCM; every value fits a signed byte.
 */
namespace OPSSDKCommon.Codec
{
    public enum AudioCodecType : int
    {
        Unknown = -1,
        PCM = -2,
        GSM = 3,
        G723 = 4,
        PCMU = 0,
        PCMA = 8,
        G722 = 9,
        G728 = 15,
        G729 = 18,
        Speex_Narrowband = 97,
        Speex_Wideband = 100,
        Speex_Ultrawideband = 108,
        iLBC = 98,
        G726_16 = 104,
        G726_24 = 105,
        G726_32 = 106,
        G726_40 = 107,
        telephone_event = 101,
        L16 = 103
    }
}
