/*
 * Audio file format for stored voicemail: MP3 or WAV.
 */
namespace OPSSDKCommon.Model.Config
{
    public enum VoiceMailFileFormatType : int
    {
        MP3 = 0,
        Wav = 1
    }
}
