/*
 * Plays hold audio into PBX calls. Each new session reported by the call manager gets two playback
 * objects, one connected as an audio sender toward the caller and one toward the callee, stored in
 * a dictionary keyed by session ID plus party. Session state changes then start or stop those
 * players according to which side is held or transferring. Session closing disconnects, stops,
 * disposes and removes both players. The dictionary is guarded by a lock, while the audio file
 * path is an unguarded field that is rewritten on every session creation.
 */
using VeltaBex;
using VeltaBex.Config.PBX;
using log4net;
using GarmeNia;
using VeltaBex.Log;
using GarmeNia.ServiceLocator;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GarmeNia.Util;

namespace ZenvoNo
{
    internal class MusicOnHoldService
    {
        private readonly object sync;
        private readonly ICallManager call_manager;
        private readonly IPBXConfigStore pbx_config_store;
        /// <summary>
        /// Keys come from GetPlayerId, so each session holds at most two entries; Add rejects a
        /// second player under the same key.
        /// </summary>
        private readonly Dictionary<string, AudioStreamPlayback> music_players;
        /// <summary>
        /// Rewritten by every SessionCreated call and read by later state changes of any session,
        /// so hold decisions follow the most recently computed setting.
        /// </summary>
        private string filename;
        /// <summary>
        /// Used as a marker: when filename equals this path, held states start no music, though
        /// Transferring still starts the players.
        /// </summary>
        static private string _ringback = System.IO.Path.Combine(PBXResourceLocator.GetSoundsDirectory(), "ringback.wav");

        private readonly ILog logger;

        public MusicOnHoldService()
        {
            logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

            ILogEx.LogWithCode(logger, PBXLogCodes.MohConstructStart);
            // If any lookup or subscription throws, the error is only logged and the remaining
            // fields stay null.
            try
            {
                sync = new object();
                music_players = new Dictionary<string, AudioStreamPlayback>();
                call_manager = ServiceLocator.GetService<ICallManager>();
                call_manager.SessionCreated += CallManager_SessionCreated;
                call_manager.SessionClosed += CallManager_SessionClosed;
                pbx_config_store = ServiceLocator.GetService<IPBXConfigStore>();
                ILogEx.LogWithCode(logger, PBXLogCodes.MohConstructSuccess);
            }
            catch (Exception ex) {
                ILogEx.LogWithCode(logger, PBXLogCodes.MohConstructError, ex.Message);
            }
        }

        /// <summary>
        /// Stops every player without taking the lock and leaves them connected and in the
        /// dictionary; a failing player is logged and the loop continues with the next.
        /// </summary>
        public void Stop()
        {
            foreach (AudioStreamPlayback v in music_players.Values)
            {
                try
                {
                    v.Stop();
                }
                catch (Exception ex)
                {
                    ILogEx.LogWithCode(logger, PBXLogCodes.MohStopError, ex.Message);
                }
            }
        }

        private void CallManager_SessionCreated(object sender, Ozeki.VoIP.VoIPEventArgs<ISession> e)
        {
            PBXConfig cfg = pbx_config_store.Settings;
            // With music on hold disabled the players are still created, from the ringback file,
            // so the later hold checks can recognise that case by comparing against _ringback.
            if (!cfg.EnableMusicOnHold)
                filename = _ringback;
            else
            {
                //set music file to be played on holded calls
                if (File.Exists(cfg.OnHoldFileName))
                {
                    filename = cfg.OnHoldFileName;
                }
                else
                {
                    // Fallback when the configured file is missing: hold.wav in a sounds folder
                    // beside the executing assembly.
                    filename = Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName, "sounds", "hold.wav");
                }
            }
                


            //subscribe to session events
            var session = e.Item;
            // Subscribed before the players exist; a state change arriving meanwhile finds no
            // entries, and the null checks in StartStreaming and StopStreaming skip it.
            e.Item.SessionStateChanged += new EventHandler<SessionStateChangeEventArgs>(Session_SessionStateChanged);
            //create music players for new session
            try
            {
                // Caller player first: if the callee one then throws, the caller entry stays
                // registered and is cleaned up only when the session closes.
                CreatePlayerForSession(session, true);
                CreatePlayerForSession(session, false);
            }
            catch (Exception ex) {
                ILogEx.LogWithCode(logger, PBXLogCodes.MohCreateSessionError, ex.Message);
            }
        }

        private void CallManager_SessionClosed(object sender, Ozeki.VoIP.VoIPEventArgs<ISession> e)
        {
            var session = e.Item;
            // A fresh delegate instance still removes the earlier subscription, because delegate
            // removal compares target and method.
            session.SessionStateChanged -= new EventHandler<SessionStateChangeEventArgs>(Session_SessionStateChanged);
            StopMusicOnHoldOnSession(session);
        }

        /// <summary>
        /// Anything SoundRecognizer does not identify as WAV is opened as MP3, whatever its
        /// extension.
        /// </summary>
        private AudioStreamPlayback GetNewMusicPlayer()
        {
            if (SoundRecognizer.IsWaveFile(filename))
                return new WaveStreamPlayback(filename, true);
            return new MP3StreamPlayback(filename, true);
        }

        private void CreatePlayerForSession(ISession session, bool caller)
        {
            //create a new music player
            AudioStreamPlayback player = GetNewMusicPlayer();
            //create music player id
            string id = GetPlayerId(session, caller);
            //add music player to music player dictionary
            lock (sync)
            {
                // Throws on a duplicate key, for example a second SessionCreated for the same
                // SessionID; the exception reaches the catch in CallManager_SessionCreated before
                // the player is connected.
                music_players.Add(id, player);
            }

            //plug in music player to session so we can play it on the line
            session.ConnectAudioSender(caller ? CallParty.Caller : CallParty.Callee, player);
        }

        private static string GetPlayerId(ISession session, bool caller)
        {
            // For SessionID "abc" this yields "abcCaller" or "abcCallee".
            return caller ? session.SessionID + "Caller" : session.SessionID + "Callee";
        }

        private void DisposePlayer(ISession session, bool caller)
        {
            string id = GetPlayerId(session, caller);
            AudioStreamPlayback player;
            lock (sync)
            {
                // A session without a player, such as one whose creation failed, is skipped here.
                if (!music_players.TryGetValue(id, out player))
                    return;
                try
                {
                    session.DisconnectAudioSender(caller ? CallParty.Caller : CallParty.Callee, player);
                    StopStreaming(player);
                    player.Dispose();
                }
                catch (Exception ex)
                {
                    ILogEx.LogWithCode(logger, PBXLogCodes.MohDisposePlayer, ex.Message);
                }

                // Removal happens even when disconnecting or disposing threw, so a broken player
                // is dropped from the dictionary rather than retried.
                music_players.Remove(id);
            }
        }

        private void StopMusicOnHoldOnSession(ISession session)
        {
            DisposePlayer(session, true);
            DisposePlayer(session, false);
        }

        private void StartStreaming(AudioStreamPlayback player)
        {
            if (player == null)
                return;
            try
            {
                // The IsStreaming check means a repeated hold state does not call Start again on a
                // player that is already running.
                if (!player.IsStreaming)
                {
                    player.Start();
                }
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(logger, PBXLogCodes.MohStartStreamingError, ex.Message);
                return;
            }
            catch
            {
                ILogEx.LogWithCode(logger, PBXLogCodes.MohUnknownStartStreamingError);
                return;
            }
        }

        private void StopStreaming(AudioStreamPlayback player)
        {
            if (player == null)
                return;
            try
            {
                if (player.IsStreaming)
                {
                    player.Stop();
                }
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(logger, PBXLogCodes.MohStopStreamingError, ex.Message);
                return;
            }
            catch
            {
                ILogEx.LogWithCode(logger, PBXLogCodes.MohUnknownStopStreamingError);
                return;
            }
        }

        private void ChangeMusicOnHoldState(ISession session, SessionStateChangeEventArgs e)
        {
            AudioStreamPlayback caller = null;
            AudioStreamPlayback callee = null;

            // Only the lookups run under the lock; starting and stopping happen outside it, and a
            // missing entry leaves the local null.
            lock (sync)
            {
                try
                {
                    music_players.TryGetValue(GetPlayerId(session, true), out caller);
                    music_players.TryGetValue(GetPlayerId(session, false), out callee);
                }
                catch (Exception ex)
                {
                    ILogEx.LogWithCode(logger, PBXLogCodes.MohChangeState, ex.Message);
                }
            }

            try
            {
                // A held state other than the three listed below starts or stops nothing.
                if (e.SessionState.IsHeld())
                {
                    // if any party is held, start playing the on hold music
                    if (e.SessionState == Ozeki.VoIP.PBX.Session.SessionState.BothHeld || e.SessionState == Ozeki.VoIP.PBX.Session.SessionState.WeHeldBoth)
                    {
                        if (filename != _ringback)
                        {
                            StartStreaming(caller);
                            StartStreaming(callee);
                        }
                    }
                    else if (e.SessionState == Ozeki.VoIP.PBX.Session.SessionState.WeHeld)
                    {
                        // WeHeld plays to the caller side only and silences the callee side;
                        // OtherHeld below is the mirror case.
                        if (filename != _ringback)
                        {
                            StartStreaming(caller);
                        }
                        StopStreaming(callee);
                    }
                    else if (e.SessionState == Ozeki.VoIP.PBX.Session.SessionState.OtherHeld)
                    {
                        if (filename != _ringback)
                        {
                            StartStreaming(callee);
                        }
                        StopStreaming(caller);
                    }
                }
                else if (e.SessionState == Ozeki.VoIP.PBX.Session.SessionState.Transferring)
                {
                    // Players start here even when filename is the ringback path, so a transfer
                    // plays ringback to both parties.
                    StartStreaming(callee);
                    StartStreaming(caller);
                }
                else if (e.SessionState.IsInCall() || e.SessionState.IsSessionEnded())
                {
                    // Returning to a call or ending the session stops both players but leaves them
                    // connected; disposal waits for SessionClosed.
                    StopStreaming(caller);
                    StopStreaming(callee);
                }

            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(logger, PBXLogCodes.MohChangeState, ex.Message);
            }
            catch
            {
                ILogEx.LogWithCode(logger, PBXLogCodes.MohUnknownChangeError);
            }
        }

        void Session_SessionStateChanged(object sender, SessionStateChangeEventArgs e)
        {
            // Events from senders that are not ISession are ignored.
            ISession session = sender as ISession;
            if (session == null)
                return;

            //depending how the session state has changed, start/stop the on-hold music accordingly
            ChangeMusicOnHoldState(session, e);
        }
    }
}
