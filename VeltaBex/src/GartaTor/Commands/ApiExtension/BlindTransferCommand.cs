/*
 * Blind-transfers the call in the command context to Target and, if FinishedUrl is set, reports
 * the end of the transferred call there. OnStarted checks its input, subscribes to the call's
 * transfer-state event, starts the transfer and returns Ok at once, so the command finishes later
 * from event handlers. After a successful transfer with a FinishedUrl, it stores the PBX session
 * holding this call and waits for the call manager's SessionClosed event.
 * CallManagerOnSessionClosed sends the notification once no active session shares that master
 * session ID. A failed transfer is reported, the call is hung up and the command completes.
 * OnCleanUp drops the SessionClosed subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using VeltaBex.GartaTor.Notifications;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    public class BlindTransferCommand : AbstractCommand
    {
        #region Constructors

        public BlindTransferCommand()
        {
            // The call manager is used both to find the session after the transfer and to watch
            // for sessions closing.
            _callManager = GarmeNia.ServiceLocator.ServiceLocator.GetService<ICallManager>();
        }

        #endregion

        #region Properties

        [HttpParam("Target party of the blind transfer process.", "100", true, true)]
        public string Target { get; set; }

        [HttpParam("The PBX will issue an HTTP request to this specified url when the transferred call ends.", "http://yourapp.com/callfinished.php", false, false)]
        public string FinishedUrl { get; set; }

        public override string Name
        {
            get { return "BlindTransfer"; }
        }

        public override string Description
        {
            get { return "Blind transfers the other party of the API extension call to a target number."; }
        }

        public override bool RequestSupported
        {
            get { return false; }
        }

        public override bool ResponseSupported
        {
            get { return true; }
        }

        public override bool NeedCall
        {
            get { return true; }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>(); }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ApiExtension; }
        }

        #endregion

        public override CommandResult OnStarted(CommandContext context)
        {
            if (context == null || context.Call == null)
            {
                return new CommandResult(ResponseCodes.InappropriateCommand, new[] { Name });
            }

            if (string.IsNullOrEmpty(Target))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, new[] { "target", Name });
            }

            // The handler is attached before BlindTransfer is called, so state changes raised by
            // the transfer itself are seen; it captures context to reach the call later.
            context.Call.TransferStateChanged += (sender, e) =>
            {
                switch (e.Item)
                {
                    case TransferState.Success:
                        // With no FinishedUrl there is nothing to report, so a successful transfer
                        // completes the command immediately.
                        if (string.IsNullOrEmpty(FinishedUrl))
                        {
                            OnCompleted(false);
                            return;
                        }

                        // The session is searched among the owner extension's sessions and matched
                        // on this call's ID on either the caller or the callee side.
                        var sessions = _callManager.SessionContainer.GetSessionsByExtension(context.Call.Owner.ExtensionID);
                        _session = sessions.FirstOrDefault(s => s.CallerInfo.CallID == context.Call.CallID || s.CalleeInfo.CallID == context.Call.CallID);

                        if (_session == null)
                        {
                            OnCompleted(false);
                            return;
                        }

                        // Completion is deferred until sessions close; the handler unsubscribes in
                        // OnCleanUp.
                        _callManager.SessionClosed += CallManagerOnSessionClosed;
                        break;

                    default:
                        // States that are neither success nor failure, such as intermediate
                        // transfer states, do nothing here.
                        if (e.Item.IsTransferFailed())
                        {
                            if (!string.IsNullOrEmpty(FinishedUrl))
                            {
                                // The talk duration is null because the transfer never connected.
                                SendNotification(
                                    new CallFinishedNotification(context.Call.CallID, context.Call.DialInfo.CallerID, Target, null),
                                    FinishedUrl);
                            }

                            context.Call.HangUp();
                            OnCompleted(false);
                        }
                        break;
                }
            };

            context.Call.BlindTransfer(Target);
            return new CommandResult(ResponseCodes.Ok);
        }

        private void CallManagerOnSessionClosed(object sender, VoIPEventArgs<ISession> voIPEventArgs)
        {
            // SessionClosed fires for every session the call manager closes, so this waits until
            // no active session shares the stored master session ID, meaning the last leg of the
            // transferred call has ended.
            bool sessionStillActive = _callManager.ActiveSessions.Any(s => s.MasterSessionID == _session.MasterSessionID);
            if (sessionStillActive)
            {
                return;
            }

            // Any exception while reading session details or sending is swallowed, so OnCompleted
            // below still runs.
            try
            {
                string callId = _session.MasterSessionID;
                string from = _session.CallerInfo.DialInfo.CallerID;
                string to = _session.CalleeInfo.DialInfo.Dialed;
                TimeSpan duration = _session.TalkDuration;

                // The format drops hours for short calls: a talk time of 1:05:30 becomes
                // "01:05:30", while 0:02:07 becomes "02:07".
                SendNotification(new CallFinishedNotification(callId, from, to, duration.ToString(_session.TalkDuration.Hours > 0 ? "hh\\:mm\\:ss" : "mm\\:ss")),
                    FinishedUrl);
            }
            catch
            {
            }
            OnCompleted(false);
        }

        protected override void OnCleanUp()
        {
            // Removing a handler that was never added has no effect, so this runs the same whether
            // or not the session wait was reached.
            _callManager.SessionClosed -= CallManagerOnSessionClosed;
        }

        private ICallManager _callManager;
        /// <summary>
        /// Set only on a successful transfer with a FinishedUrl, and read by
        /// CallManagerOnSessionClosed.
        /// </summary>
        private ISession _session;
    }
}
