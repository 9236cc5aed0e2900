/*
 * Maps a voicemail file format to the dotless extension used when saving and listing files: Wav
 * gives "wav", MP3 gives "mp3", and any other value gives an empty string.
 */
using VeltaBex.Config.Voicemail;

namespace RennoMex
{
    public static class VoiceMailFileFormatTypeEx
    {
        public static string ToFileExtension(this VoiceMailFileFormatType type)
        {
            switch (type)
            {
                case VoiceMailFileFormatType.Wav:
                    return "wav";
                case VoiceMailFileFormatType.MP3:
                    return "mp3";
                default:
                    return string.Empty;
            }
        }
    }
}
