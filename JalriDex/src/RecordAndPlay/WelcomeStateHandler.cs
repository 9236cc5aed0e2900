/*
 * Greets the caller by speaking the configured greeting through text-to-speech into the call. When
 * the speech stops it sends a beep and completes into Record, so recording begins right after the
 * tone. If setup throws, it goes straight to Hangup without logging. Hold pauses the speech and
 * reconnecting restarts it. Close detaches and disposes the speech object.
 */
using System;
using JalriDex.Log;
using GarmeNia;
using VeltaBex.Media;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;

namespace JalriDex.RecordAndPlay
{
    internal class WelcomeStateHandler : AbstractRecordAndPlayState
    {
        private TextToSpeech textToSpeech;

        public WelcomeStateHandler(IPBXCall call, IRecordAndPlayCallHandler handler)
            : base(call, handler)
        { }

        internal override RecordAndPlayStates State
        {
            get { return RecordAndPlayStates.WelcomeMessage; }
        }

        internal override void Start()
        {
            try
            {                
                textToSpeech = SpeechFactory.CreateTextToSpeech();
                textToSpeech.AddText(BaseHandler.Config.GreetingMessage);
                textToSpeech.Stopped += textToSpeech_Stopped;
                ConnectMediaSender(textToSpeech);
                // Logging happens after the sender is connected, so an exception in the steps
                // above skips this entry.
                Logger.LogWithCode(LogCodes.InfoPlayingWelcome, BaseHandler.Config.GreetingMessage);
                textToSpeech.Start();
            }
            catch (Exception)
            {
                OnCompleted(RecordAndPlayStates.Hangup);
            }
        }

        internal override void OnPaused()
        {
            if (textToSpeech != null)
            {
                textToSpeech.Pause();
            }
        }

        internal override void OnResumed()
        {
            if (textToSpeech != null)
            {
                textToSpeech.Start();
            }
        }

        internal override void Close()
        {
            if (textToSpeech != null)
            {
                DisconnectMediaSender(textToSpeech);
                // Removing the Stopped handler before Dispose keeps disposal from sending a beep
                // and moving into Record.
                textToSpeech.Stopped -= textToSpeech_Stopped;
                textToSpeech.Dispose();
                textToSpeech = null;
            }
            base.Close();
        }

        private void textToSpeech_Stopped(object sender, EventArgs e)
        {            
            SendBeep();
            OnCompleted(RecordAndPlayStates.Record);
        }
    }
}
