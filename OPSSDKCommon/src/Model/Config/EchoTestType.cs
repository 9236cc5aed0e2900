/*
 * Echo test variant: text reader or voice playback.
 */
namespace OPSSDKCommon.Model.Config
{
    public enum EchoTestType : int
    {
        TextReader = 0,
        VoicePlayback = 1
    }
}
