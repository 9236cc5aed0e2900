/*
 * Lists the echo test kinds: record then play back, or direct echo.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VeltaBex.Config.EchoSound
{
    [DataContract]
    public enum EchoTestType
    {
        [EnumMember]
        [Display(Name = "Record and play")]
        RecordAndPlay,

        [EnumMember]
        [Display(Name = "Direct echo")]
        DirectEcho
    }
}
