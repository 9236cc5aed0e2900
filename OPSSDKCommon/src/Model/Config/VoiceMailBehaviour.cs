/*
 * Whether voicemail uses default or custom behaviour.
 */
namespace OPSSDKCommon.Model.Config
{
    public enum VoiceMailBehaviour : int
    {
        Default = 0,
        Custom = 1
    }
}
