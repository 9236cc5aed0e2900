/*
 * Records what the caller says into a temporary WAV file for a configured number of seconds. A
 * timer measures the length. When it fires, the step beeps and completes into Playback. While the
 * call is held, the recorder is cut off from the incoming audio and the timer is disabled. On
 * resume both are restored. Close stops the recorder before disposing it, so the file is finalized
 * before playback opens it.
 */
using System;
using System.Timers;
using JalriDex.Log;
using GarmeNia;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP.PBX;

namespace JalriDex.RecordAndPlay
{
    internal class RecordStateHandler : AbstractRecordAndPlayState
    {
        private string tempFileName;
        private string currentDate;
        private Timer timer;
        private WaveStreamRecorder wavRecorder;

        public RecordStateHandler(IPBXCall call, IRecordAndPlayCallHandler handler, string tempFileName)
            : base(call, handler)
        {
            this.tempFileName = tempFileName;
            // Config.Duration is in seconds. For example, a Duration of 10 gives a 10000 ms
            // interval.
            timer = new Timer(BaseHandler.Config.Duration * 1000);
            timer.Elapsed += Timer_Elapsed;
        }

        internal override RecordAndPlayStates State
        {
            get { return RecordAndPlayStates.Record; }
        }

        internal override void Start()
        {
            try
            {
                Logger.LogWithCode(LogCodes.InfoRecordingSound, Call.DialInfo.CallerID, BaseHandler.Config.Duration);
                wavRecorder = new WaveStreamRecorder(tempFileName);                
                ConnectMediaReceiver(wavRecorder);
                // The timer starts before the recorder. If recorder start throws, the catch
                // completes into Hangup, and Close then stops and disposes the running timer.
                timer.Start();
                wavRecorder.Start();
            }
            catch (Exception ex)
            {
                Logger.LogWithCode(LogCodes.ErrorWhileRecording, ex.Message);
                OnCompleted(RecordAndPlayStates.Hangup);
            }
        }

        internal override void OnPaused()
        {
            if (wavRecorder != null)
            {
                DisconnectMediaReceiver(wavRecorder);
            }

            if (timer != null)
            {
                // Disabling rather than disposing keeps the timer for resume. Re-enabling a
                // System.Timers.Timer starts a full new interval, so a hold restarts the countdown
                // from Duration.
                timer.Enabled = false;
            }
        }

        internal override void OnResumed()
        {
            if (wavRecorder != null)
            {
                // Reconnects the same recorder, so audio after the hold is appended to the same
                // file.
                ConnectMediaReceiver(wavRecorder);
            }

            if (timer != null)
            {
                timer.Enabled = true;   
            }
        }

        internal override void Close()
        {
            if (wavRecorder != null)
            {
                DisconnectMediaReceiver(wavRecorder);
                wavRecorder.Stop();
                wavRecorder.Dispose();
                wavRecorder = null;
            }

            if (timer != null)
            {
                timer.Stop();
                timer.Elapsed -= Timer_Elapsed;
                timer.Dispose();
                timer = null;
            }
            base.Close();
        }

        private void Timer_Elapsed(object sender, EventArgs e)
        {
            Logger.LogWithCode(LogCodes.InfoStoppedRecording, Call.DialInfo.CallerID);
            // The beep goes out before the step changes, telling the caller that recording has
            // ended.
            SendBeep();
            OnCompleted(RecordAndPlayStates.Playback);
        }
    }
}
