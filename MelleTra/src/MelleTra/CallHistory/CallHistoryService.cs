/*
 * Records call history for the PBX by writing coded log entries as calls move through their
 * states, and trims the stored history tables. Start subscribes to the call manager, trims once
 * and starts an hourly timer. Stop unsubscribes and stops the timer. Every new session gets a
 * state-change handler. That handler formats ring, talk and total durations. It then logs to the
 * caller's and callee's loggers according to whether the call is ringing, was answered, completed
 * or ended with an error.
 */
using System;
using System.ComponentModel.Composition;
using VeltaBex;
using VeltaBex.Log;
using VeltaBex.Util;
using GarmeNia;
using GarmeNia.DAO;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Accounts;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using log4net;
using VeltaBex.CallHistory;
using Ozeki.VoIP.PBX.Rules;
using System.Timers;

namespace MelleTra.CallHistory
{
    [Export(typeof(ICoreService))]
    class CallHistoryService : ICoreService
    {
        private CallHistoryDao callHistoryDao;
        private ICallManager callManager;
        private Timer timer;
        /// <summary>
        /// Used only on the error path: a callee-side error entry is written only when the callee's
        /// extension ID is in this container.
        /// </summary>
        private IReservationContainer reservationContainer;
        /// <summary>
        /// TimeSpan custom format with escaped colons, so 90 seconds renders as "00:01:30"; hh is
        /// the hours component only, so whole days are not shown.
        /// </summary>
        private string timeSpanFormat = "hh\\:mm\\:ss";

        public CallHistoryService()
        {
            callHistoryDao = new CallHistoryDao();
            callManager = ServiceLocator.GetService<ICallManager>();
            reservationContainer = ServiceLocator.GetService<IReservationContainer>();
            // 1000 * 60 * 60 = 3,600,000 ms, one hour; AutoReset makes it fire every hour rather
            // than once.
            timer = new Timer(1000 * 60 * 60);
            timer.AutoReset = true;
            timer.Elapsed += timer_Elapsed;
        }

        public void Start()
        {
            callManager.SessionCreated += callManager_SessionCreated;
            callManager.SessionClosed += callManager_SessionClosed;
            // Trims immediately, because the first Elapsed tick comes only one hour after
            // timer.Start.
            callHistoryDao.TrimTables();
            timer.Start();
        }

        public void Stop()
        {
            callManager.SessionCreated -= callManager_SessionCreated;
            callManager.SessionClosed -= callManager_SessionClosed;
            timer.Stop();
        }

        /// <summary>
        /// With no SynchronizingObject set, System.Timers raises Elapsed on a thread-pool thread,
        /// not the thread that called Start.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            callHistoryDao.TrimTables();
        }

        private void callManager_SessionClosed(object sender, VoIPEventArgs<ISession> e)
        {

        }

        private void callManager_SessionCreated(object sender, VoIPEventArgs<ISession> e)
        {
            var session = e.Item;
            // Attached before the outside-line check, so state changes are followed for every
            // session, including ones whose caller is an outside line; only the creation entry is
            // skipped for those.
            session.SessionStateChanged += session_SessionStateChanged;
            var callerInfo = session.CallerInfo;
            var callerOwner = callerInfo.Owner;
            var logger = e.Item.CallerInfo.Owner.GetLogger();
            if (callerOwner is IOutsideLine)
            {
                return;
            }
            logger.LogWithCode(PBXLogCodes.SESSION_CREATED, session.SessionID, callerInfo.DialInfo.CallerID, callerInfo.DialInfo.Dialed);
        }

        void session_SessionStateChanged(object sender, SessionStateChangeEventArgs e)
        {
            var session = sender as ISession;
            if (session == null)
            {
                return;
            }
            var callerInfo = session.CallerInfo;
            var calleeInfo = session.CalleeInfo;
            var callerOwner = callerInfo.Owner;
            var calleeOwner = calleeInfo.Owner;
            var callerId = callerInfo.Owner.ExtensionID;
            var calledId = calleeInfo.Owner.ExtensionID;
            var dialed = callerInfo.DialInfo.Dialed;
            var callerDisplayNumber = callerInfo.DialInfo.CallerID;
            var ringDuration = session.RingDuration.ToString(timeSpanFormat);
            var talkDuration = session.TalkDuration.ToString(timeSpanFormat);
            // Total is ring plus talk, e.g. 00:00:15 ringing and 00:02:00 talking give 00:02:15.
            var callDuration = (session.RingDuration + session.TalkDuration).ToString(timeSpanFormat);
            var callerLogger = callerOwner.GetLogger();
            var calleeLogger = calleeOwner.GetLogger();

            // Checked separately from the chain below, so a ringing state logs the inbound call on
            // the callee unless the callee is an outside line.
            if (e.SessionState.IsRinging() && !(calleeInfo.Owner is IOutsideLine))
            {
                calleeLogger.LogWithCode(PBXLogCodes.INBOUND_CALL_INITIALIZED, session.SessionID, callerId,
                    callerDisplayNumber, dialed);
            }

            // The answered and completed branches return after logging, so the final state line at
            // the end is written only for error states and states matched by no branch.
            if (e.IsCallAnsweredEvent)
            {
                session.Log(string.Format("call state changed at \"{0}\": {1}. Ring duration {2}.", session.CalleeInfo.Owner.ExtensionID, e.SessionState, ringDuration));
                callerLogger.LogWithCode(PBXLogCodes.CALL_STATE_CHANGED_TO_ANSWERED, session.SessionID, callerId,
                    callerDisplayNumber, dialed, calledId, ringDuration);
                calleeLogger.LogWithCode(PBXLogCodes.CALL_STATE_CHANGED_TO_ANSWERED, session.SessionID, callerId,
                    callerDisplayNumber, dialed, calledId, ringDuration);
                return;
            }
            else if (e.SessionState.IsCompleted())
            {
                session.Log(string.Format("call state changed at \"{0}\": {1}. Ring duration: {2}. Talk duration: {3}. Call duration {4}.", session.CalleeInfo.Owner.ExtensionID, e.SessionState, ringDuration, talkDuration, callDuration));
                callerLogger.LogWithCode(PBXLogCodes.CALL_STATE_CHANGED_TO_COMPLETED, session.SessionID, callerId,
                    callerDisplayNumber, dialed, calledId, ringDuration, talkDuration, session.SessionState);
                calleeLogger.LogWithCode(PBXLogCodes.CALL_STATE_CHANGED_TO_COMPLETED, session.SessionID, callerId,
                    callerDisplayNumber, dialed, calledId, ringDuration, talkDuration, session.SessionState);
                return;
            }
            else if (e.SessionState.IsSessionEndedWithError())
            {
                var stateMessage = e.SessionState.ToString();
                // A non-zero status replaces the state name with code and reason phrase, e.g.
                // StatusCode 404 with ReasonPhrase "Not Found" gives "404 Not Found".
                if (e.StatusCode != 0)
                {
                    stateMessage = string.Format("{0} {1}", e.StatusCode, e.ReasonPhrase);
                }
                callerLogger.LogWithCode(PBXLogCodes.CALL_STATE_CHANGED_TO_ERROR, session.SessionID, callerDisplayNumber, dialed, calledId, stateMessage);
                // The callee gets an error entry only if the caller did not cancel and the
                // callee's extension ID is held in the reservation container; the caller always
                // gets one.
                if (e.SessionState != SessionState.CALLER_CANCELED && reservationContainer.Contains(calleeOwner.ExtensionID))
                {
                    calleeLogger.LogWithCode(PBXLogCodes.INBOUND_CALL_STATE_CHANGED_TO_ERROR, session.SessionID, callerId,
                        callerDisplayNumber, dialed, stateMessage);
                }
            }
            session.Log(string.Format("call state changed at \"{0}\": {1}.", session.CalleeInfo.Owner.ExtensionID, e.SessionState));
        }
    }
}
