/*
 * Video codec identifiers: H263 uses its static RTP payload number, the others use dynamic
 * numbers, and Uncompressed is negative.
 */
namespace OPSSDKCommon.Codec
{
    public enum VideoCodecType : int
    {
        Uncompressed = -2,
        H263 = 34,
        H263_plus = 102,
        H264 = 99
    }
}
