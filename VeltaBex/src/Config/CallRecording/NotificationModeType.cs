/*
 * Lists how callers are told that recording is on. Each EnumMember Value fixes the serialized form
 * to the digits 0, 1 and 2, matching the numbers that follow from None = 0, so renaming a member
 * leaves that form unchanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using EltaTor.ConfigGenerator.Attributes;

namespace VeltaBex.Config.CallRecording
{
    [Serializable]
    [DataContract]
    public enum NotificationModeType
    {
        [EnumMember(Value = "0")]
        [Display(Name = "No recording notification")]
        None = 0,

        [EnumMember(Value = "1")]
        [Display(Name = "Text to speech")]
        [HtmlAttribute(AdditionalTextBoxFor = "TTSNotificationText", Style = "width: 300px")]
        TextToSpeech,

        [EnumMember(Value = "2")]
        [Display(Name = "Sound file")]
        [HtmlAttribute(AdditionalUploadFor = "NotificationSoundFile")]
        SoundFile
    }
}
