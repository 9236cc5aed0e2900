/*
 * DTMF keys numbered 0 to 15 as telephone-event codes: each digit equals its own value, followed
 * by star, hash and A to D.
 */
namespace OPSSDKCommon.Model.Call
{
    public enum DtmfNamedEvents : int
    {
        Dtmf0 = 0,
        Dtmf1 = 1,
        Dtmf2 = 2,
        Dtmf3 = 3,
        Dtmf4 = 4,
        Dtmf5 = 5,
        Dtmf6 = 6,
        Dtmf7 = 7,
        Dtmf8 = 8,
        Dtmf9 = 9,
        DtmfStar = 10,
        DtmfHashMark = 11,
        DtmfA = 12,
        DtmfB = 13,
        DtmfC = 14,
        DtmfD = 15
    }
}
