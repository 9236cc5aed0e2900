using System.Collections.Generic;
using Ozeki.Media.MediaHandlers;

namespace VeltaBex.Media
{
    /// <summary>
    /// Creates the text-to-speech players of the engine, with the language and voice asked for.
    /// </summary>
    public static class SpeechFactory
    {
        public static TextToSpeech CreateTextToSpeech()
        {
            return new TextToSpeech();
        }

        /// <summary>
        /// Empty language and voice keep the engine's default voice.
        /// </summary>
        public static TextToSpeech CreateTextToSpeech(string language, string voice)
        {
            var textToSpeech = new TextToSpeech();
            if (!string.IsNullOrEmpty(language) || !string.IsNullOrEmpty(voice))
                textToSpeech.ChangeLanguage(string.IsNullOrEmpty(language) ? null : language, string.IsNullOrEmpty(voice) ? null : voice);
            return textToSpeech;
        }

        public static IEnumerable<VoiceInfo> GetAvailableTTSVoices()
        {
            return TextToSpeech.GetAvailableVoices();
        }
    }
}
