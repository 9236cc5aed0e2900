/*
 * Enumerates voicemail greeting choices. EnumMember serializes each choice as its numeric string,
 * and Html hints pair text-to-speech and sound file with an extra input.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using EltaTor.ConfigGenerator.Attributes;

namespace VeltaBex.Config.Voicemail
{
    [DataContract]
    public enum GreetingMessageBehaviour
    {
        [Display(Name = "No greeting")]
        [EnumMember(Value = "0")]
        None = 0, //default should be the first element

        /// <summary>
        /// Adds a text box bound to TTSGreetingText beside this choice.
        /// </summary>
        [Display(Name = "Text to speech")]
        [Html(AdditionalTextBoxFor = "TTSGreetingText", Style = "width: 300px")]
        [EnumMember(Value = "1")]
        TextToSpeech = 1,

        [EnumMember(Value = "2")]
        [Html(AdditionalUploadFor = "GreetingMessageSoundFile")]
        [Display(Name = "Sound file")]
        SoundFile = 2
    }
}
