/*
 * How the PSTN link connects: as a SIP client or as a SIP trunk.
 */
namespace OPSSDKCommon.Model.Config
{
    public enum PSTNMode : int
    {
        SIPClient = 0,
        SIPTrunk = 1
    }
}
