/*
 * Controls what a queued caller hears and how the call ends. The constructor connects the audio
 * sources to one PhoneCallAudioSender. TryPlayIntroPrompt answers the call and plays a file or
 * spoken intro. When the intro ends, or on an Answered state change when there is none, the caller
 * goes on hold or music and a repeating busy announcement may start. MaximumWaitTimeEarned runs
 * the configured timeout behaviour at once or on the next InCall change: a spoken goodbye, a blind
 * transfer, or a hang-up. The state field picks which call-state changes act, and sync serialises
 * the timer thread with timeout and teardown.
 */
using System;
using System.IO;
using System.Timers;
using VeltaBex.Config.CallQueues;
using VeltaBex.Media;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;

namespace OzCallQueuePlugin
{
    internal class CallQueueStreamPlayer
    {
        /// <summary>
        /// Is 0 until Dispose first runs, then 1. Because it is swapped with Interlocked.Exchange,
        /// the teardown runs once even when two paths reach Dispose.
        /// </summary>
        private int isDisposed;
        /// <summary>
        /// Shared by the announcement timer callback, MaximumWaitTimeEarned and Dispose.
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so without this lock the
        /// callback could interleave with the other two.
        /// </summary>
        private readonly object sync;

        private readonly IPBXCall incomingCall;
        private readonly CallQueueConfig callQueueConfig;

        private readonly MediaConnector mediaConnector;
        /// <summary>
        /// Single sink that the sources feed through mediaConnector. AttachAudioHandlerToCall
        /// reattaches it to the call before each source starts.
        /// </summary>
        private readonly PhoneCallAudioSender phoneCallAudioSender;

        TextToSpeech announcementTextToSpeech;
        TextToSpeech introPromptTextToSpeech;
        TextToSpeech goodByeTextToSpeach;

        /// <summary>
        /// At most one of these two is created, chosen by the intro file's ending. Both stay null
        /// for a text intro or a missing file.
        /// </summary>
        WaveStreamPlayback waveStreamPlayback;
        MP3StreamPlayback mp3StreamPlayback;
        /// <summary>
        /// Stays null when no usable music file is set. This null check switches hold and unhold
        /// between pausing or restarting music and call-level Hold and Unhold.
        /// </summary>
        AudioStreamPlayback musicOnHoldStreamPlayback;

        /// <summary>
        /// Always created in SetAnnouncement, so it is non-null after construction, but it is only
        /// started when AnnouncePositionAlerting is on.
        /// </summary>
        Timer announcementTimer;

        /// <summary>
        /// Starts as Initial, the enum's zero value. AllBusy makes the next Answered change start
        /// holding. RingTimeout makes the next InCall change run the timeout behaviour.
        /// </summary>
        private CallQueueStates state;

        public event EventHandler IntroPlayInFinished;
        protected virtual void OnIntroPlayInFinished()
        {
            // The timer is started only here, so announcements begin after the intro, or after
            // answering when there is no intro.
            if (callQueueConfig.AnnouncePositionAlerting && announcementTimer != null)
            {
                announcementTimer.Start();
            }

            // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            var handler = IntroPlayInFinished;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public event EventHandler GoodBySpeechCompleted;
        protected virtual void OnGoodBySpeachCompleted()
        {
            var handler = GoodBySpeechCompleted;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public CallQueueStreamPlayer(IPBXCall incomingCall, CallQueueConfig config)
        {
            this.incomingCall = incomingCall;
            callQueueConfig = config;
            sync = new object();

            mediaConnector = new MediaConnector();
            phoneCallAudioSender = new PhoneCallAudioSender();

            // The goodbye speech is always built because Dispose detaches and disposes it
            // unconditionally. Its Stopped handler ends the call and tears the player down.
            goodByeTextToSpeach = SpeechFactory.CreateTextToSpeech();
            goodByeTextToSpeach.Stopped += goodByeTextToSpeach_Stopped;
            mediaConnector.Connect(goodByeTextToSpeach, phoneCallAudioSender);
            SetIntroPrompt();
            SetAnnouncement();
            SetMusicOnHold();

            // The handler is subscribed last, so no state change reaches the player before all
            // sources are set up.
            incomingCall.CallStateChanged += incomingCall_CallStateChanged;
        }

        void incomingCall_CallStateChanged(object sender, CallStateChangedArgs e)
        {
            //for enabled announcement
            if (state == CallQueueStates.AllBusy && e.State == CallState.Answered)
            {
                // Only HandleNoIntro sets AllBusy, so this branch covers calls that play no intro.
                // With an intro the state stays Initial, and completion comes from the playback's
                // Stopped event instead.
                TryHoldIncomingCall();
                OnIntroPlayInFinished();
            }

            //for maximum wait time earned
            if (state == CallQueueStates.RingTimeout && e.State == CallState.InCall)
            {
                // MaximumWaitTimeEarned sets RingTimeout just before it unholds the call, so the
                // InCall change that follows starts the timeout behaviour.
                RunTimeoutBehaviour();
            }
        }

        /// <summary>
        /// Picks the first match: spoken goodbye when its text is non-empty, then blind transfer
        /// when a number is set, else ending the call. For speech, hang-up and disposal wait for
        /// the speech's Stopped event. A TextToSpeech or BlindTransfer setting with empty text or
        /// number falls through to the hang-up.
        /// </summary>
        private void RunTimeoutBehaviour()
        {
            {
                if (callQueueConfig.TimeoutBehaviour == CallQueueTimeoutBehaviour.TextToSpeech &&
                    !string.IsNullOrEmpty(callQueueConfig.TimeoutTextToSpeech))
                {
                    goodByeTextToSpeach.AddText(callQueueConfig.TimeoutTextToSpeech);
                    AttachAudioHandlerToCall(goodByeTextToSpeach);
                    return;
                }

                if (callQueueConfig.TimeoutBehaviour == CallQueueTimeoutBehaviour.BlindTransfer &&
                    !string.IsNullOrEmpty(callQueueConfig.TimeoutBlindTransferNumber))
                {
                    // A still-ringing call is forwarded; an established one is blind-transferred.
                    if (incomingCall.CallState.IsRinging())
                    {
                        incomingCall.Forward(callQueueConfig.TimeoutBlindTransferNumber);
                    }
                    else
                    {
                        incomingCall.BlindTransfer(callQueueConfig.TimeoutBlindTransferNumber);
                    }
                    OnGoodBySpeachCompleted();
                    Dispose();
                    return;
                }

                if (incomingCall.CallState.IsRinging())
                {
                    incomingCall.Reject();
                }
                else
                {
                    incomingCall.HangUp();
                }
                OnGoodBySpeachCompleted();
                Dispose();
            }
        }

        /// <summary>
        /// Only prepares the intro source; TryPlayIntroPrompt starts it. The text speech object is
        /// always created because Dispose uses it unconditionally, but it is connected only for a
        /// TEXT intro. The ending check is case-sensitive, so a file ending in "WAV" gets no
        /// playback object.
        /// </summary>
        private void SetIntroPrompt()
        {
            introPromptTextToSpeech = SpeechFactory.CreateTextToSpeech();

            if (callQueueConfig.EnableIntroPrompt)
            {
                if (callQueueConfig.IntroPrompt == CallQueueConfig.IntroPromptType.FILE)
                {
                    if (File.Exists(callQueueConfig.IntroPromptFile))
                    {
                        if (callQueueConfig.IntroPromptFile.EndsWith("wav"))
                        {
                            waveStreamPlayback = new WaveStreamPlayback(callQueueConfig.IntroPromptFile);
                            waveStreamPlayback.Stopped += IntroStreamPlaying_Stopped;
                            mediaConnector.Connect(waveStreamPlayback, phoneCallAudioSender);
                            return;
                        }
                        if (callQueueConfig.IntroPromptFile.EndsWith("mp3"))
                        {
                            mp3StreamPlayback = new MP3StreamPlayback(callQueueConfig.IntroPromptFile);
                            mp3StreamPlayback.Stopped += IntroStreamPlaying_Stopped;
                            mediaConnector.Connect(mp3StreamPlayback, phoneCallAudioSender);
                            return;
                        }
                    }
                }
                else if (callQueueConfig.IntroPrompt == CallQueueConfig.IntroPromptType.TEXT)
                {
                    introPromptTextToSpeech.Stopped += IntroStreamPlaying_Stopped;
                    mediaConnector.Connect(introPromptTextToSpeech, phoneCallAudioSender);
                }
            }
        }

        private void SetAnnouncement()
        {
            announcementTextToSpeech = SpeechFactory.CreateTextToSpeech();
            announcementTextToSpeech.Stopped += announcementTextToSpeech_Stopped;
            // The configured interval is in seconds: 30 becomes 30000 ms. The timer repeats every
            // interval until stopped, and a value of 0 or less makes the Timer constructor throw.
            announcementTimer = new Timer(callQueueConfig.AnnouncementInterval * 1000);
            announcementTimer.Elapsed += announcementTimer_Elapsed;
            mediaConnector.Connect(announcementTextToSpeech, phoneCallAudioSender);
        }

        private void SetMusicOnHold()
        {
            if (callQueueConfig.MusicOnHoldFile == null)
            {
                return;
            }

            if (File.Exists(callQueueConfig.MusicOnHoldFile))
            {
                if (callQueueConfig.MusicOnHoldFile.EndsWith("wav"))
                {
                    // TryUnHoldIncomingCall pauses this one object and TryHoldIncomingCall
                    // restarts it, so it serves every hold period of the call.
                    musicOnHoldStreamPlayback = new WaveStreamPlayback(callQueueConfig.MusicOnHoldFile, true, false);
                    mediaConnector.Connect(musicOnHoldStreamPlayback, phoneCallAudioSender);
                    return;
                }

                if (callQueueConfig.MusicOnHoldFile.EndsWith("mp3"))
                {
                    musicOnHoldStreamPlayback = new MP3StreamPlayback(callQueueConfig.MusicOnHoldFile, true, false);
                    mediaConnector.Connect(musicOnHoldStreamPlayback, phoneCallAudioSender);
                }
            }
        }

        /// <summary>
        /// Runs on each tick. Outside an established call it does nothing. Otherwise it takes the
        /// caller off hold or music and speaks a fixed busy message, whose Stopped event puts the
        /// caller back on hold.
        /// </summary>
        void announcementTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (sync)
            {
                if (!incomingCall.CallState.IsInCall()) { return; }

                TryUnHoldIncomingCall();
                announcementTextToSpeech.AddText("All lines are still busy, Please hold");
                AttachAudioHandlerToCall(announcementTextToSpeech);
            }
        }

        private void announcementTextToSpeech_Stopped(object sender, EventArgs e)
        {
            TryHoldIncomingCall();
        }

        /// <summary>
        /// With the intro enabled and the call not yet in call, answers and starts the source
        /// prepared in SetIntroPrompt. Otherwise HandleNoIntro sets AllBusy and answers, and the
        /// Answered change does the rest. A FILE intro whose file no longer exists, or whose name
        /// ends in neither wav nor mp3, also falls back to HandleNoIntro.
        /// </summary>
        public void TryPlayIntroPrompt()
        {
            if (callQueueConfig.EnableIntroPrompt && !incomingCall.CallState.IsInCall())
            {
                incomingCall.Answer();

                if (callQueueConfig.IntroPrompt == CallQueueConfig.IntroPromptType.FILE)
                {
                    if (!File.Exists(callQueueConfig.IntroPromptFile))
                    {
                        //File for intro messahe is not found
                        HandleNoIntro();
                        return;
                    }

                    if (callQueueConfig.IntroPromptFile.EndsWith("wav"))
                    {
                        AttachAudioHandlerToCall(waveStreamPlayback);
                        return;
                    }
                    if (callQueueConfig.IntroPromptFile.EndsWith("mp3"))
                    {
                        AttachAudioHandlerToCall(mp3StreamPlayback);
                        return;
                    }
                    HandleNoIntro();
                }
                else if (callQueueConfig.IntroPrompt == CallQueueConfig.IntroPromptType.TEXT)
                {
                    introPromptTextToSpeech.AddText(callQueueConfig.IntroPromptText);
                    AttachAudioHandlerToCall(introPromptTextToSpeech);
                    return;
                }

            }
            else
            {
                HandleNoIntro();
            }
        }

        /// <summary>
        /// AllBusy is set before Answer so that the Answered change this call produces is not
        /// ignored, since that change is only acted on in AllBusy.
        /// </summary>
        void HandleNoIntro()
        {
            state = CallQueueStates.AllBusy;
            incomingCall.Answer();
        }

        /// <summary>
        /// Shared Stopped handler for the wave, mp3 and text intro sources.
        /// </summary>
        protected void IntroStreamPlaying_Stopped(object sender, EventArgs e)
        {
            TryHoldIncomingCall();

            OnIntroPlayInFinished();
        }

        /// <summary>
        /// Stops announcements, answers a still-ringing call and sets RingTimeout, so the next
        /// InCall state change runs the configured timeout behaviour, or it runs at once when
        /// music on hold is configured and the call is already in call.
        /// </summary>
        public void MaximumWaitTimeEarned()
        {
            // The lock keeps a running Elapsed callback from interleaving with these steps. The
            // timer is stopped first so no further announcement unholds the call once the timeout
            // begins.
            lock (sync)
            {
                announcementTimer.Stop();

                if (announcementTextToSpeech.IsStreaming)
                {
                    announcementTextToSpeech.Stop();
                }

                if (incomingCall.CallState.IsRinging())
                {
                    incomingCall.Answer();
                }

                state = CallQueueStates.RingTimeout;

                TryUnHoldIncomingCall();

                // With music the call is never held, so no InCall state change follows.
                if (musicOnHoldStreamPlayback != null && incomingCall.CallState.IsInCall())
                {
                    RunTimeoutBehaviour();
                }
            }
        }

        /// <summary>
        /// With music configured the call is never put on call-level hold, so unholding only pauses
        /// the music. Without music the call itself is unheld.
        /// </summary>
        private void TryUnHoldIncomingCall()
        {
            if (musicOnHoldStreamPlayback != null)
            {
                musicOnHoldStreamPlayback.Pause();
                return;
            }

            incomingCall.Unhold();
        }

        /// <summary>
        /// With music, starts it and points the sender at the call; without music, puts the call on
        /// hold.
        /// </summary>
        private void TryHoldIncomingCall()
        {
            if (musicOnHoldStreamPlayback != null)
            {
                musicOnHoldStreamPlayback.Start();
                AttachAudioHandlerToCall(musicOnHoldStreamPlayback);
                return;
            }
            incomingCall.Hold();
        }

        /// <summary>
        /// Runs when the spoken goodbye finishes: rejects a still-ringing call, otherwise hangs up,
        /// then notifies listeners and tears the player down.
        /// </summary>
        void goodByeTextToSpeach_Stopped(object sender, EventArgs e)
        {
            if (incomingCall.CallState.IsRinging())
            {
                incomingCall.Reject();
            }
            else
            {
                incomingCall.HangUp();
            }
            OnGoodBySpeachCompleted();
            Dispose();
        }

        /// <summary>
        /// All sources feed the same sender, so what the caller hears is whichever source is
        /// started here. Detaching and attaching again makes sure the sender is on this call first.
        /// A null source, such as an intro file with another ending, is ignored.
        /// </summary>
        private void AttachAudioHandlerToCall(AudioStreamPlayback audioStreamPlayback)
        {
            if (audioStreamPlayback == null)
            {
                return;
            }

            phoneCallAudioSender.Detach();
            phoneCallAudioSender.AttachToCall(incomingCall);
            audioStreamPlayback.Start();
        }

        /// <summary>
        /// Only the first caller passes the Interlocked swap. Handlers are removed before objects
        /// are disposed, so later ticks, state changes or Stopped events no longer reach this
        /// player. It can be reached inside MaximumWaitTimeEarned's lock on the same thread, which
        /// works because C# lock is re-entrant.
        /// </summary>
        private void Dispose()
        {
            if (System.Threading.Interlocked.Exchange(ref isDisposed, 1) != 0)
            {
                return;
            }

            lock (sync)
            {
                incomingCall.CallStateChanged -= incomingCall_CallStateChanged;
                announcementTimer.Elapsed -= announcementTimer_Elapsed;
                announcementTimer.Dispose();

                mediaConnector.Disconnect(introPromptTextToSpeech, phoneCallAudioSender);
                mediaConnector.Disconnect(announcementTextToSpeech, phoneCallAudioSender);
                mediaConnector.Disconnect(goodByeTextToSpeach, phoneCallAudioSender);
                mediaConnector.Disconnect(mp3StreamPlayback, phoneCallAudioSender);
                mediaConnector.Disconnect(waveStreamPlayback, phoneCallAudioSender);
                mediaConnector.Disconnect(musicOnHoldStreamPlayback, phoneCallAudioSender);
                mediaConnector.Dispose();

                phoneCallAudioSender.Detach();
                phoneCallAudioSender.Dispose();

                introPromptTextToSpeech.Stopped -= IntroStreamPlaying_Stopped;
                introPromptTextToSpeech.Dispose();

                if (waveStreamPlayback != null)
                {
                    waveStreamPlayback.Stopped -= IntroStreamPlaying_Stopped;
                    waveStreamPlayback.Dispose();
                    waveStreamPlayback = null;
                }

                if (mp3StreamPlayback != null)
                {
                    mp3StreamPlayback.Stopped -= IntroStreamPlaying_Stopped;
                    mp3StreamPlayback.Dispose();
                    mp3StreamPlayback = null;
                }

                announcementTextToSpeech.Stopped -= announcementTextToSpeech_Stopped;
                announcementTextToSpeech.Dispose();

                goodByeTextToSpeach.Stopped -= goodByeTextToSpeach_Stopped;
                goodByeTextToSpeach.Dispose();

                if (musicOnHoldStreamPlayback != null)
                {
                    musicOnHoldStreamPlayback.Dispose();
                    musicOnHoldStreamPlayback = null;
                }
            }
        }
    }
}
