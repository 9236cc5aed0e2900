/*
 * Selects the audio format of saved voicemail files. With no explicit values, MP3 is 0 and so is
 * the default.
 */
using System.ComponentModel.DataAnnotations;

namespace VeltaBex.Config.Voicemail
{
    public enum VoiceMailFileFormatType
    {
        [Display(Description = "The files will be saved in .mp3 file format")]
        MP3, //default should be the first element

        [Display(Description = "The files will be saved in .wav file format")]
        Wav
    }
}
