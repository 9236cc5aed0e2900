/*
 * Takes one caller through the greeting. Call state events answer the call, report the connection,
 * and start or pause playback. The announcer's Stopped event detects when the greeting text is
 * used up. Media is built in the constructor and released either when the greeting ends or when
 * the call ends, and both paths unsubscribe the two handlers first. One lock serialises the two
 * event sources.
 */
using System;
using System.Linq;
using log4net;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using JalvoNix.Log;
using VeltaBex.Media;
using GarmeNia;

namespace JalvoNix
{
    /// <summary>
    /// Represents the WelcomeState. When a member calls the conference, it plays a welcome message and waits until it is finished.
    /// When it finishes, it adds the call to the conference room. After that, the state becomes disposable.
    /// </summary>
    class WelcomeState
    {
        public IPBXCall Call { get; private set; }

        #region Events

        public event EventHandler Started;

        public event EventHandler Completed;
        
        #endregion

        object _sync;

        string _greetingMessage;

        PhoneCallAudioSender _audioSender;
        TextToSpeech _announcer;
        MediaConnector _connector;
        
        ILog _logger;

        public WelcomeState(string extensionID, IPBXCall call, string greetingMessage)
        {
            _greetingMessage = greetingMessage;
            Call = call;
            _logger = LogManager.GetLogger("Extension.ConferenceRoom." + extensionID);
            _sync = new object();

            InitMedia();
            Call.CallStateChanged += CallStateChanged;

        }

        void InitMedia()
        {
            _audioSender = new PhoneCallAudioSender();
            // The greeting audio goes out on this call through the sender attached here.
            _audioSender.AttachToCall(Call);

            _announcer = SpeechFactory.CreateTextToSpeech();
            _announcer.AddText(_greetingMessage);
            _announcer.Stopped += Announcer_Stopped;

            _connector = new MediaConnector();
            // Text-to-speech output flows through the connector into the call's audio sender.
            // Nothing plays until StartMedia runs.
            _connector.Connect(_announcer, _audioSender);
        }

        void StartMedia()
        {
            _announcer.Start();
        }

        void PauseMedia()
        {
            _announcer.Pause();
        }

        void DisposeMedia()
        {
            _audioSender.Detach();
            _announcer.Dispose();
            _audioSender.Dispose();
            _connector.Dispose();
        }

        void Announcer_Stopped(object sender, EventArgs e)
        {
            lock (_sync)
            {
                // A Stopped event while texts are still queued does not count as finished.
                // Completion waits until the queue is empty.
                if (_announcer.Texts.Any())
                {
                    return;
                }

                Call.CallStateChanged -= CallStateChanged;
                _announcer.Stopped -= Announcer_Stopped;

                // Media is released before Completed is raised, and the Completed handlers run
                // while this lock is still held.
                DisposeMedia();
                OnCompleted();
            }
        }

        void CallStateChanged(object sender, CallStateChangedArgs e)
        {
            lock (_sync)
            {
                // A ringing call is answered here. Connected logs the greeting and raises Started,
                // and InConference starts playback.
                if (e.State.IsRinging())
                {
                    Call.Answer();
                }

                else if (e.State == CallState.Connected)
                {
                    ILogEx.LogWithCode(_logger, LogCodes.InfoPlayWelcome, _greetingMessage);

                    OnStarted();
                }

                else if (e.State == CallState.InConference)
                {
                    StartMedia();
                }
                
                else if (e.State == CallState.Transfered)
                {
                    // A transfer pauses the greeting rather than ending it.
                    PauseMedia();
                }

                else if (e.State.IsCallEnded())
                {
                    // If the call ends during the greeting, media is released but Completed is
                    // never raised, so the handler never adds the call to the room.
                    Call.CallStateChanged -= CallStateChanged;
                    _announcer.Stopped -= Announcer_Stopped;

                    DisposeMedia();
                }
            }
        }

        private void OnStarted()
        {
            EventHandler handler = Started;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnCompleted()
        {
            EventHandler handler = Completed;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
