/*
 * Media carried by a call: audio, video or both.
 */
namespace OPSSDKCommon.Model.Call
{
    public enum CallType : int
    {
        Audio = 0,
        Video = 1,
        AudioVideo = 2
    }
}
