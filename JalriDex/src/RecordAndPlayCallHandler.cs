/*
 * Runs one echo call as a chain of steps: Init answers, WelcomeMessage greets, Record captures the
 * caller, Playback plays the recording back, ByeMessage says goodbye, and Hangup ends the call.
 * This class owns the shared media objects, the temporary recording file and the current step
 * object. It builds each step in NextState and forwards call state changes to it. Both entry
 * points lock on one object, because step completions arrive from timer and media callbacks. When
 * the call ends for any reason, it releases media, deletes the file and raises Completed.
 */
using System;
using System.IO;
using JalriDex.Log;
using JalriDex.RecordAndPlay;
using GarmeNia;
using VeltaBex.Config.EchoSound;
using VeltaBex.Media;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;

namespace JalriDex
{
    internal class RecordAndPlayCallHandler : IEchoCallHandler, IRecordAndPlayCallHandler
    {        
        private IPBXCall call;        
        private AbstractRecordAndPlayState currentState;
        private PhoneCallAudioSender audioSender;
        private PhoneCallAudioReceiver audioReceiver;
        private MediaConnector mediaConnector;
        private TonePlayer tonePlayer;
        /// <summary>
        /// Guards currentState and media teardown. C# lock is reentrant, so CleanUp can lock again
        /// while CallStateChanged already holds it.
        /// </summary>
        private object sync;
        private string tempRecordFileName;
        /// <summary>
        /// Set just before the service hangs up, so the end-of-call log can tell a service hang-up
        /// from a remote one.
        /// </summary>
        private bool hangUpByService;

        public RecordAndPlayCallHandler(IPBXCall call, string callID, string loggerName, EchoSoundConfig config)
        {
            Config = config;
            hangUpByService = false;
            sync = new object();
            Logger = log4net.LogManager.GetLogger(string.Format("Call.{1}", loggerName, callID));

            // Path.GetTempFileName creates an empty file and returns its path. The record step
            // writes to it, the playback step reads it, and DeleteTempFile removes it.
            tempRecordFileName = Path.GetTempFileName();
            this.call = call;
            // Subscribing before NextState(Init) ensures the Init step is in place to receive the
            // ringing notification that triggers the answer.
            this.call.CallStateChanged += CallStateChanged;                        
            InitMedia();
            NextState(RecordAndPlayStates.Init);
        }

        public event EventHandler Completed;

        public log4net.ILog Logger { get; private set; }

        public EchoSoundConfig Config { get; private set; }

        public void NextState(RecordAndPlayStates nextState)
        {
            lock (sync)
            {
                if (currentState != null)
                {
                    // The old step is always closed first, even when the call has ended and no new
                    // step will be created.
                    currentState.Close();
                    currentState = null;
                }

                // Once the call has ended, no new step is built, so a late completion from a timer
                // or player does nothing further.
                if (call.CallState.IsCallEnded())
                {
                    return;
                }

                Logger.LogWithCode(LogCodes.InfoRecordAndPlayStateChanged, nextState);

                switch (nextState)
                {
                    case RecordAndPlayStates.Init:
                        currentState = new InitStateHandler(call, this);
                        break;
                    case RecordAndPlayStates.WelcomeMessage:
                        currentState = new WelcomeStateHandler(call, this);
                        break;
                    case RecordAndPlayStates.Record:
                        currentState = new RecordStateHandler(call, this, tempRecordFileName);
                        break;
                    case RecordAndPlayStates.Playback:
                        currentState = new PlaybackStateHandler(call, this, tempRecordFileName);
                        break;
                    case RecordAndPlayStates.ByeMessage:
                        currentState = new ByeStateHandler(call, this);
                        break;
                    case RecordAndPlayStates.Hangup:
                        // Hangup creates no step. The flag is set before HangUp so that the
                        // ended-state handling logs a service hang-up.
                        hangUpByService = true;
                        call.HangUp();
                        return;
                    default:
                        break;
                }
                if (currentState != null)
                {
                    currentState.Start();
                }
            }
        }

        public void ConnectSender(IAudioSender sender)
        {
            // Data flows from the given sender into the call's outgoing audio.
            mediaConnector.Connect(sender, audioSender);
        }

        public void DisconnectSender(IAudioSender sender)
        {
            mediaConnector.Disconnect(sender, audioSender);
        }

        public void ConnectReceiver(IAudioReceiver receiver)
        {
            // Direction is reversed: the call's incoming audio flows into the given receiver.
            mediaConnector.Connect(audioReceiver, receiver);
        }

        public void DisconnectReceiver(IAudioReceiver receiver)
        {
            mediaConnector.Disconnect(audioReceiver, receiver);
        }

        public void SendBeep()
        {
            tonePlayer.PlayTone();
        }
        
        private void InitMedia()
        {
            mediaConnector = new MediaConnector();
            audioSender = new PhoneCallAudioSender();
            audioReceiver = new PhoneCallAudioReceiver();
            audioSender.AttachToCall(call);
            audioReceiver.AttachToCall(call);
            tonePlayer = new TonePlayer();
            // The tone player stays connected for the whole call, so SendBeep needs no connect or
            // disconnect around each beep.
            mediaConnector.Connect(tonePlayer, audioSender);            
        }

        private void DisposeMedia()
        {
            mediaConnector.Dispose();
            tonePlayer.Dispose();            
            audioSender.Detach();
            audioSender.Dispose();
            audioReceiver.Detach();            
            audioReceiver.Dispose();            
        }        

        private void CallStateChanged(object sender, CallStateChangedArgs e)
        {
            lock (sync)
            {
                if (currentState != null)
                {
                    // The step sees the new state first, so on an ended call it closes its own
                    // media before CleanUp disposes the shared objects.
                    currentState.CallStateChanged(e.State);
                }

                if (e.State.IsCallEnded())
                {
                    if (hangUpByService)
                    {
                        Logger.LogWithCode(LogCodes.InfoEchoHangUp);
                    }
                    else
                    {
                        Logger.LogWithCode(LogCodes.InfoRemoteHangUp, call.DialInfo.CallerID);
                    }
                    CleanUp();
                }
            }
        }

        private void CleanUp()
        {
            lock (sync)
            {
                try
                {                 
                    // Unsubscribing first stops further state notifications from reaching a
                    // handler whose media is being disposed.
                    call.CallStateChanged -= CallStateChanged;
                    DisposeMedia();
                    DeleteTempFile();
                }
                catch (Exception ex)
                {
                    Logger.LogWithCode(LogCodes.ErrorWhileCleanUp, ex.Message);
                }
            }
            // Raised outside the lock, so subscribers do not run while sync is held.
            OnCompleted();
        }

        void DeleteTempFile()
        {
            // This has its own try so that a delete failure is logged with its own code and is not
            // treated as a cleanup failure.
            try
            {
                if (tempRecordFileName == null) return;
                File.Delete(tempRecordFileName);
            }
            catch (Exception ex)
            {
                Logger.LogWithCode(LogCodes.ErrorDeleteTempFile, ex.Message);
            }
        }

        private void OnCompleted()
        {
            // Copying the delegate to a local first means a subscriber removed between the check
            // and the call cannot cause a null invocation.
            var handler = Completed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
