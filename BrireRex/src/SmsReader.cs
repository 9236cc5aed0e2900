using System;

using Ozeki.Common;
using Ozeki.Media;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;

using VeltaBex.Message.SMS;

namespace BrireRex
{
    /// <summary>
    /// Class for reading a string in parallel with an Answering machine call
    /// </summary>
    internal class SmsReader
    {
        private ICall call;
        private MediaConnector mediaConnector;
        private PhoneCallAudioReceiver phoneCallAudioReceiver;
        private PhoneCallAudioSender phoneCallAudioSender;
        private TonePlayer tonePlayer;
        private TextToSpeech textToSpeech;
        private readonly object sync;
        private Envelope envelope;

        public event EventHandler Completed;

        /// <summary>
        /// A Reader constructor creates all necessary MediaStreamSender and MediaStreamReceiver
        /// components, it initializes all of them and adds them to the MediaConnector.
        /// When the MediaConnector is created it is responsible to run all MediaStreamSenders
        /// in a specific order by using the MediaConnection.
        /// </summary>
        /// <param name="call">the call which should be answered</param>
        public SmsReader(IPBXCall call, Envelope envelope)
        {
            // Guards CleanUp, which may be reached from call state events.
            sync = new object();
            this.envelope = envelope;

            mediaConnector = new MediaConnector();

            phoneCallAudioReceiver = new PhoneCallAudioReceiver();
            phoneCallAudioReceiver.AttachToCall(call);

            phoneCallAudioSender = new PhoneCallAudioSender();
            phoneCallAudioSender.AttachToCall(call);

            tonePlayer = new TonePlayer();
            textToSpeech = VeltaBex.Media.SpeechFactory.CreateTextToSpeech();
            // The placeholders are out of order: {2} is the originator, {0} the received time and
            // {1} the text. The spoken order is therefore sender, time, text.
            textToSpeech.AddText(string.Format("You have an new sms message. Sender is: {2}, Sms receive time is {0},  Sms text is {1}", this.envelope.ReceivedTime, this.envelope.MessageData, this.envelope.Originator));
            
            mediaConnector.Connect(textToSpeech, phoneCallAudioSender);

            // The speech and tone sources both feed the one sender attached to the call.
            mediaConnector.Connect(tonePlayer, phoneCallAudioSender);
            
            this.call = call;
            // Speech is not started here but only once the call reports an in-call state, so
            // nothing is played before the callee answers.
            this.call.CallStateChanged += CallStateChanged;

            // When speech stops the call is hung up. Resources are released only when the call
            // reports an ended state, not in this handler.
            textToSpeech.Stopped += TextToSpeechCompleted;
        }

        private void CallStateChanged(object sender, CallStateChangedArgs e)
        {
            
            if (CallStateEx.IsInCall(e.State))
            {
                
               textToSpeech.Start();
            }

            if (CallStateEx.IsCallEnded(e.State))
            {
                CleanUp();
            }
        }

        private void TextToSpeechCompleted(object sender, EventArgs e)
        {
            call.HangUp();
        }

        /// <summary>
        /// This method releases the resources when a Reader is completed.
        /// </summary>
        private void CleanUp()
        {
            lock (sync)
            {
                // Any exception is swallowed. If one disposal throws, the remaining disposals and
                // the Completed event are skipped.
                try
                {
                    textToSpeech.Dispose();
                    tonePlayer.Dispose();
                    mediaConnector.Dispose();
                    // Completed is raised while the lock is held.
                    OnCompleted();
                }
                catch (Exception)
                {
                }
            }
        }

        private void OnCompleted()
        {
            if (Completed != null)
            {
                Completed(this, new EventArgs());
            }
        }
    }
}
