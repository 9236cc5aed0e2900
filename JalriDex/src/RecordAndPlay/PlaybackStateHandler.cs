/*
 * Plays the caller's own recording back into the call from the temporary WAV file that the record
 * step wrote. When playback stops it moves on to ByeMessage. If opening or starting the file
 * throws, it logs the error and hangs up. Hold pauses the player and reconnecting starts it again.
 * Close detaches and disposes the player.
 */
using System;
using JalriDex.Log;
using GarmeNia;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP.PBX;

namespace JalriDex.RecordAndPlay
{
    internal class PlaybackStateHandler : AbstractRecordAndPlayState
    {
        private string recordFileName;
        private WaveStreamPlayback wavPlayer;

        public PlaybackStateHandler(IPBXCall call, IRecordAndPlayCallHandler handler, string tempRecordFileName)
            : base(call, handler)
        {
            // Both this step and the record step receive the same path from the owner, which is
            // how the recording reaches playback.
            recordFileName = tempRecordFileName;
        }

        internal override RecordAndPlayStates State
        {
            get { return RecordAndPlayStates.Playback; }
        }

        internal override void Start()
        {
            try
            {
                Logger.LogWithCode(LogCodes.InfoPlaybackSound, Call.DialInfo.CallerID);
                // Opening the file here rather than in the constructor means any failure falls
                // into the catch below and ends in Hangup.
                wavPlayer = new WaveStreamPlayback(recordFileName);
                wavPlayer.Stopped += WavPlayer_Stopped;
                ConnectMediaSender(wavPlayer);
                wavPlayer.Start();
            }
            catch (Exception ex)
            {
                Logger.LogWithCode(LogCodes.ErrorWhilePlaying, ex.Message);
                OnCompleted(RecordAndPlayStates.Hangup);
            }
        }

        internal override void OnPaused()
        {
            if (wavPlayer != null)
            {                
                wavPlayer.Pause();
            }
        }

        internal override void OnResumed()
        {
            if (wavPlayer != null)
            {
                wavPlayer.Start();
            }
        }

        internal override void Close()
        {
            if (wavPlayer != null)
            {
                DisconnectMediaSender(wavPlayer);
                // Unhooking Stopped before Dispose prevents disposal from triggering a second move
                // to ByeMessage.
                wavPlayer.Stopped -= WavPlayer_Stopped;
                wavPlayer.Dispose();
                wavPlayer = null;
            }
            base.Close();
        }

        private void WavPlayer_Stopped(object sender, EventArgs e)
        {
            Logger.LogWithCode(LogCodes.InfoStoppedPlayback, Call.DialInfo.CallerID);
            OnCompleted(RecordAndPlayStates.ByeMessage);
        }
    }
}
