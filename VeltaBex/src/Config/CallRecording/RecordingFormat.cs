/*
 * Lists the file formats a call recording can be saved in.
 */
using System.Runtime.Serialization;

namespace VeltaBex.Config.CallRecording
{
    [DataContract]
    public enum RecordingFormat
    {
        [EnumMember]
        MP3,
        [EnumMember]
        WAV,
        [EnumMember]
        MP4
    }
}
