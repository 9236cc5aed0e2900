/*
 * Final spoken step: it reads the configured bye message through text-to-speech into the call,
 * then asks for hang-up. It reaches Hangup whether the speech stops normally or its setup throws.
 * Hold pauses the speech and reconnecting restarts it. Close detaches and disposes the speech
 * object and nulls the field, so a second Close does nothing.
 */
using System;
using JalriDex.Log;
using GarmeNia;
using VeltaBex.Media;
using Ozeki.Common;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;

namespace JalriDex.RecordAndPlay
{
    internal class ByeStateHandler : AbstractRecordAndPlayState
    {
        private TextToSpeech textToSpeech;

        public ByeStateHandler(IPBXCall call, IRecordAndPlayCallHandler handler)
            : base(call, handler)
        { }

        internal override RecordAndPlayStates State
        {
            get { return RecordAndPlayStates.ByeMessage; }
        }

        internal override void Start()
        {
            Logger.LogWithCode(LogCodes.InfoPlayByeMessage, BaseHandler.Config.ByeMessage);
            try
            {
                // Creates the speech object only once, so a repeated Start does not queue a second
                // message or attach a second sender.
                if (textToSpeech == null)
                {
                    textToSpeech = SpeechFactory.CreateTextToSpeech();
                    textToSpeech.AddText(BaseHandler.Config.ByeMessage);
                    textToSpeech.Stopped += textToSpeech_Stopped;
                    ConnectMediaSender(textToSpeech);
                    textToSpeech.Start();
                }
            }
            catch (Exception)
            {
                // Any failure while creating or starting speech skips the message and goes
                // straight to Hangup, so the call is not left silent and open.
                Logger.LogWithCode(LogCodes.ErrorPlayByeMessage, BaseHandler.Config.ByeMessage);
                OnCompleted(RecordAndPlayStates.Hangup);
            }
        }

        private void textToSpeech_Stopped(object sender, EventArgs e)
        {
            OnCompleted(RecordAndPlayStates.Hangup);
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
                // The handler is removed before Dispose so that a Stopped raised during disposal
                // cannot call OnCompleted a second time.
                textToSpeech.Stopped -= textToSpeech_Stopped;
                textToSpeech.Dispose();
                textToSpeech = null;
            }
            base.Close();
        }
    }
}
