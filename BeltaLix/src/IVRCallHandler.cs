/*
 * Runs the configured script for a single call. The constructor binds an engine to the call and
 * routes the engine's events to logging and completion. Start subscribes to call state changes.
 * When an incoming call rings, the handler substitutes notification values into the script and
 * runs it as a batch. When the call ends or the engine completes, OnCompleted unsubscribes,
 * rejects or hangs up the call, cancels the engine and raises Completed so the owner drops the
 * handler.
 */
using System;
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;
using VeltaBex.GartaTor;
using VeltaBex.GartaTor.Notifications;

namespace BeltaLix
{
    class IVRCallHandler
    {
        private readonly string _incomingGartator;
        private readonly ILog _logger;
        private GartaTorEngine engine;
        private IPBXCall _call;
        private ICallManager _callManager;
        /// <summary>
        /// This is a public delegate field, not an event. It is raised at the end of OnCompleted.
        /// </summary>
        public EventHandler<EventArgs> Completed;

        public IVRCallHandler(IPBXCall call, string incomingGartator, ILog logger)
        {
            _call = call; 
            _incomingGartator = incomingGartator;
            _logger = logger;
            engine = new GartaTorEngine(new CommandContext(call));
            engine.Completed += (s, e) => { OnCompleted(); };
            engine.ErrorOccured += (s, e) => { _logger.WarnFormat("GartaTor execution error: {0}, {1}", e.CommandResult.Code, e.CommandResult.Message); };
            // The script cannot send notifications from here; any attempt is only logged.
            engine.NotificationSent += (s, e) => { _logger.WarnFormat("GartaTor notification sending is not allowed"); };
            _callManager = GarmeNia.ServiceLocator.ServiceLocator.GetService<ICallManager>();
        }

        public void Start()
        {
            // Nothing runs until the call changes state. The owner should subscribe to Completed
            // before calling this.
            _call.CallStateChanged += CallOnCallStateChanged;
        }

        private void CallOnCallStateChanged(object sender, CallStateChangedArgs e)
        {
            var call = (IPBXCall) sender;
            if (CallStateEx.IsCallEnded(e.State))
            {
                OnCompleted();
            }
            else if (CallStateEx.IsRinging(e.State) && call.IsIncoming)
            {
                // With an empty script nothing runs, and the call stays ringing until it ends on
                // its own.
                if (string.IsNullOrEmpty(_incomingGartator)) return;

                // Replace GartaTor param fields
                var from = string.Empty;
                // The caller is taken as the owner extension of the other leg in the session. It
                // stays empty when no other leg is found.
                var other = _callManager.SessionContainer.GetOtherCall(call);
                if (other != null)
                {
                    from = other.Owner.ExtensionID;
                }
                var notification = new IncomingCallNotification(call.CallID, from, call.Owner.ExtensionID);
                engine.RunBatch(ReplaceParams(_incomingGartator, notification));
            }
        }

        private void OnCompleted()
        {
            _call.CallStateChanged -= CallOnCallStateChanged;

            // A ringing call is rejected and a connected one is hung up. A call that has already
            // ended is left as it is.
            if (CallStateEx.IsRinging(_call.CallState))
                _call.Reject();
            else if (!CallStateEx.IsCallEnded(_call.CallState))
                _call.HangUp();

            engine.Cancel();

            if (Completed != null)
                Completed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reflection picks each public property of the notification that carries an HttpParam
        /// attribute. Every "$" followed by the property name is replaced with the property's
        /// value. For example, a CallID property with value "abc" turns "$CallID" into "abc". The
        /// configured script string itself is not changed.
        /// </summary>
        private string ReplaceParams(string gartator, IncomingCallNotification notification)
        {
            var gartatorCopy = gartator;

            var properties = notification.GetType().GetProperties();
            foreach (var property in properties)
            {
                var attributes = property.GetCustomAttributes(true);
                foreach (var attribute in attributes)
                {
                    var httpParam = attribute as HttpParam;
                    if (httpParam != null)
                    {
                        var name = property.Name;
                        var value = property.GetValue(notification, null);
                        gartatorCopy = gartatorCopy.Replace("$" + name, value.ToString());
                    }
                }
            }

            return gartatorCopy;
        }
    }
}
