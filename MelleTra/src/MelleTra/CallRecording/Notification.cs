/*
 * Plays a recording notice to both parties of a call as soon as a Notification is constructed,
 * using either text-to-speech or a sound file as the configuration selects. One audio sender is
 * attached to parties A and B through the session media connector. A Stopped handler detaches that
 * sender from both parties and disposes it when playback ends. The handler is subscribed before
 * playback starts. Failures in setting up playback are logged with a mode-specific code instead of
 * being thrown, and connect or disconnect failures are logged per party.
 */
using Ozeki.Media.MediaHandlers;
using VeltaBex;
using VeltaBex.Config.CallRecording;
using VeltaBex.Log;
using GarmeNia;
using GarmeNia.Util;
using Ozeki.VoIP.PBX.Session;
using System;
using Ozeki.Media.Video;
using Ozeki.Media.Video.Controls;
using log4net;

namespace MelleTra.CallRecording
{
    class Notification
    {
        private readonly ILog logger;
        /// <summary>
        /// The work happens in the constructor. The object keeps no playback state of its own,
        /// because the Stopped handlers capture the session and the sender directly.
        /// </summary>
        public Notification(ISessionMediaConnector session, CallRecordingConfig config)
        {
            logger = LogManager.GetLogger("CallRecordingService");

            // Modes other than TextToSpeech and SoundFile play nothing, and an empty text or file name also
            // skips the notice.
            switch (config.NotificationMode)
            {
                case NotificationModeType.TextToSpeech:
                    if (!string.IsNullOrEmpty(config.TTSNotificationText))
                    {
                        try
                        {
                            // One speech engine feeds both parties, so caller and callee hear the
                            // same single reading instead of two separate ones.
                            var tts = VeltaBex.Media.SpeechFactory.CreateTextToSpeech();
                            ConnectAudioSenderToCallParty(session, CallParty.A, tts);
                            ConnectAudioSenderToCallParty(session, CallParty.B, tts);
                            // The handler is attached before AddAndStartText so that the stop
                            // event cannot fire unobserved. Disconnecting comes before Dispose so
                            // that the session no longer holds the sender when it is released.
                            tts.Stopped += (sender, args) =>
                            {
                                DisconnectAudioSenderToCallParty(session, CallParty.A, tts);
                                DisconnectAudioSenderToCallParty(session, CallParty.B, tts);
                                // Errors from Dispose are swallowed because the notice has already
                                // ended and neither party is connected any more.
                                try
                                {
                                    tts.Dispose();
                                }
                                catch { }
                            };
                            // Starting playback is the last step, after both connections and the
                            // stop handler are in place.
                            tts.AddAndStartText(config.TTSNotificationText);
                        }
                        catch (Exception e) { logger.LogWithCode(PBXLogCodes.Ex_CR_TTSNotificationFailed,e.Message);}
                    }
                    break;
                case NotificationModeType.SoundFile:
                    if (!string.IsNullOrEmpty(config.NotificationSoundFile))
                    {
                        try
                        {
                            // Creating wave or mp3 player based on what kind soundfile is used.
                            AudioStreamPlayback sound_file_player = SoundRecognizer.IsWaveFile(config.NotificationSoundFile) ? new WaveStreamPlayback(config.NotificationSoundFile) :
                                                                                                (AudioStreamPlayback)new MP3StreamPlayback(config.NotificationSoundFile);
                            // Anything SoundRecognizer does not report as a wave file is handed to
                            // the MP3 player. Either way the player is used through the common
                            // AudioStreamPlayback type from here on.
                            ConnectAudioSenderToCallParty(session, CallParty.A, sound_file_player);
                            ConnectAudioSenderToCallParty(session, CallParty.B, sound_file_player);
                            // This follows the same order as the speech branch: disconnect both
                            // parties, then dispose, and ignore dispose errors.
                            sound_file_player.Stopped += (sender, args) =>
                            {
                                DisconnectAudioSenderToCallParty(session, CallParty.A, sound_file_player);
                                DisconnectAudioSenderToCallParty(session, CallParty.B, sound_file_player);
                                try
                                {
                                    sound_file_player.Dispose();
                                }
                                catch { }
                            };
                            // Start comes only after the handler is subscribed, so the end of a
                            // very short file is still caught.
                            sound_file_player.Start();
                        }
                        catch (Exception e) { logger.LogWithCode(PBXLogCodes.Ex_CR_SoundFileNotificationFailed, e.Message);}
                    }
                    break;
            }
        }

        /// <summary>
        /// A null sender is ignored. A failure is logged and swallowed, so a failed connect for
        /// party A does not prevent the attempt for party B.
        /// </summary>
        private void ConnectAudioSenderToCallParty(ISessionMediaConnector my_session, CallParty call_party, IAudioSender sender)
        {
            if (sender == null) return;
            try
            {
                my_session.ConnectAudioSender(call_party, sender);
            }
            catch (Exception e) { logger.LogWithCode(PBXLogCodes.Ex_CR_NotificationConnectAudioFailed,e.Message);}
        }

        /// <summary>
        /// This mirrors the connect helper: null is ignored and a failure is logged per party, so
        /// the other party is still disconnected.
        /// </summary>
        private void DisconnectAudioSenderToCallParty(ISessionMediaConnector my_session, CallParty call_party, IAudioSender sender)
        {
            if (sender == null) return;
            try
            {
                my_session.DisconnectAudioSender(call_party, sender);
            }
            catch (Exception e) { logger.LogWithCode(PBXLogCodes.Ex_CR_NotificationDisconnectAudioFailed, e.Message);}
        }
    }
}
