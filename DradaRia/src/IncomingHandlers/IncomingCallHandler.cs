/*
 * Follows one incoming call for an API extension. When the call rings, the extension's
 * IncomingCallUrl is notified, and the reply runs as a GartaTor batch bound to the call. Every
 * ending goes through OnCompleted, whether the call ends, no reply comes back or the engine
 * finishes. OnCompleted detaches from the call, rejects it or hangs it up, cancels remaining
 * engines and raises Completed.
 */
using System;
using System.Linq;
using log4net;
using DradaRia.Config;
using DradaRia.Notification;
using VeltaBex.GartaTor;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;

using VeltaBex.GartaTor.Notifications;

namespace DradaRia.IncomingHandlers
{
    public class IncomingCallHandler
    {
        private readonly IPBXCall _call;
        private readonly HttpNotifier _notifier;
        private ICallManager _callManager;
        private readonly ConcurrentList<GartaTorEngine> _runningEngines = new ConcurrentList<GartaTorEngine>();
        private ILog _logger;
        private IHttpNotificationSender _notificationSender;

        public event EventHandler<EventArgs> Completed;

        public IncomingCallHandler(IPBXCall call, HttpNotifier notifier)
        {
            _call = call;
            _notifier = notifier;
            _callManager = ServiceLocator.GetService<ICallManager>();
            _notificationSender = ServiceLocator.GetService<IHttpNotificationSender>();
            _logger = LogManager.GetLogger("DradaRia");
        }

        /// <summary>
        /// Nothing happens until the call's state changes. OnCompleted removes this subscription.
        /// </summary>
        public void Start()
        {
            _call.CallStateChanged += CallOnCallStateChanged;
        }

        private void CallOnCallStateChanged(object sender, CallStateChangedArgs e)
        {
            IPBXCall call = (IPBXCall)sender;

            if (CallStateEx.IsCallEnded(e.State))
            {
                OnCompleted();
                return;
            }
            // Only ringing on the incoming leg triggers the notification. Other states are
            // ignored.
            if (CallStateEx.IsRinging(e.State) && call.IsIncoming)
            {
                string from = string.Empty;
                // The caller is the owner of the other leg in the session. Without another leg,
                // from stays empty.
                IBaseCall otherCall = _callManager.SessionContainer.GetOtherCall(call);
                if (otherCall != null)
                    from = otherCall.Owner.ExtensionID;
               
                string response = null;
                IncomingCallNotification notification = new IncomingCallNotification(call.CallID, from, call.Owner.ExtensionID);
                if (!string.IsNullOrEmpty(_notifier.IncomingCallUrl))
                    response = _notificationSender.SendNotificationWaitResponse(notification, _notifier.IncomingCallUrl);
                

                // Both a missing URL and an empty reply end here, and OnCompleted then rejects the
                // still-ringing call.
                if (String.IsNullOrEmpty(response))
                {
                    OnCompleted();
                    return;
                }

                // The engine gets the call and the API extension as context, so the batch can act
                // on this call.
                var engine = new GartaTorEngine(new CommandContext(sender as IPBXCall, _notifier.ApiExtension));
                _runningEngines.Add(engine);

                engine.Completed += EngineOnCompleted;
                engine.ErrorOccured += EngineOnErrorOccured;
                engine.NotificationSent += EngineOnNotificationSent;
                engine.RunBatch(response);
            }
        }

        private void EngineOnNotificationSent(object sender, NotificationEventArgs e)
        {
            string result = _notificationSender.SendNotificationWaitResponse(e.Notification, e.To);
            e.ResponseGartaTor = result;
        }

        /// <summary>
        /// An error without a target goes to the notifier's ErrorUrl, or nowhere if that URL is
        /// empty.
        /// </summary>
        private void EngineOnErrorOccured(object sender, CommandResultEventArgs e)
        {
            if(String.IsNullOrEmpty(e.To))
            {
                if (!string.IsNullOrEmpty(_notifier.ErrorUrl))
                    _notificationSender.SendNotificationWaitResponse(e.CommandResult, _notifier.ErrorUrl);
            }
            else
                _notificationSender.SendNotificationWaitResponse(e.CommandResult, e.To);
        }

        private void EngineOnCompleted(object sender, EventArgs eventArgs)
        {
            _runningEngines.TryRemove((GartaTorEngine)sender);
            OnCompleted();
        }

        private void OnCompleted()
        {
            // Unsubscribing first stops the Reject or HangUp below from re-entering the state
            // handler.
            _call.CallStateChanged -= CallOnCallStateChanged;

            // If call is still ringing reject it
            if (_call.CallState.IsRinging())
                _call.Reject();
            else if (!_call.CallState.IsCallEnded())
                _call.HangUp();

            // Engines still running, for example when the caller hangs up mid-batch, are
            // cancelled.
            foreach (GartaTorEngine engine in _runningEngines)
                engine.Cancel();

            // Fire Complete event
            var handler = Completed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
