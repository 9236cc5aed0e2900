/*
 * Wraps whichever ICallManager is current and keeps working when there is none. SessionMode,
 * DefaultRingTime and DialplanProvider are remembered locally and pushed to each new inner
 * manager, so values set earlier survive a swap. Session events from the inner manager are
 * re-raised through the event notification manager, and both those events and the active session
 * list leave out sessions whose caller or callee owner has type "LicenseExtension". With no inner
 * manager, calls do nothing and queries return empty lists, a NullSessionContainer or the stored
 * settings.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Logging;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.PBX.Util;
using VeltaBex;
using VeltaBex.Config.PBX;
using GarmeNia.NotificationManager;
using GarmeNia.ServiceLocator;
using System.Linq;

namespace ZenvoNo
{
    [Export(typeof(PBXCallManager))]
    [Export(typeof(ICallManager))]
    internal class PBXCallManager : ICallManager
    {
        private ICallManager callManager;
        private IEventNotificationManager notificationManager;
        private IDialplanProvider dialplanProvider;

        /// <summary>
        /// Defaults handed to an inner manager that is set before either property is assigned.
        /// </summary>
        private SessionMode _sessionMode = SessionMode.Proxy;
        private int _defaultRingTime = 90;

        public PBXCallManager()
        {
            // The provider comes from the service locator, so a new inner manager receives it even
            // if DialplanProvider was never set.
            dialplanProvider = ServiceLocator.GetService<IPhoneSystemDialplanProvider>();
            notificationManager = ServiceLocator.GetService<IEventNotificationManager>();
        }

        public void SetCurrentPBXCallManager(ICallManager callManager)
        {
            // Unsubscribing from the old manager first stops its sessions from raising events
            // through this wrapper after the swap, and stops a repeated call with the same manager
            // from forwarding each event twice.
            if(this.callManager != null)
            {
                this.callManager.SessionCreated -= CallManager_SessionCreated;
                this.callManager.SessionClosed -= CallManager_SessionClosed;
            }

            this.callManager = callManager;

            if (callManager == null)
            {
                return;
            }

            callManager.SessionCreated += CallManager_SessionCreated;
            callManager.SessionClosed += CallManager_SessionClosed;

            // Applied after subscribing, from the stored values, which the setters keep current
            // whether or not a manager was present.
            callManager.SessionMode = _sessionMode;
            callManager.DefaultRingTime = _defaultRingTime;
            callManager.DialplanProvider = dialplanProvider;
        }

        private void CallManager_SessionCreated(object sender, VoIPEventArgs<ISession> e)
        {
            //if this is into a third party call then we dont want to post expanded session event
            if(IsInSession(e.Item))
            {
                return;
            }

            // Creation goes through WaitSendNotification with 3000 as its last argument, while
            // closing below uses plain SendNotification; both pass this wrapper's own event
            // delegate with this as the sender.
            notificationManager.WaitSendNotification<VoIPEventArgs<ISession>>(SessionCreated, this, e, 3000);
        }

        private void CallManager_SessionClosed(object sender, VoIPEventArgs<ISession> e)
        {
            //if this is into a third party call then we dont want to post expanded session event
            if (IsInSession(e.Item))
            {
                return;
            }

            notificationManager.SendNotification<VoIPEventArgs<ISession>>(SessionClosed, this, e);
        }

        #region ICallManager implementations

        public IEnumerable<ISession> ActiveSessions
        {
            get
            {
                if (callManager == null)
                {
                    return new List<ISession>();
                }

                IEnumerable<ISession> sessions = callManager.ActiveSessions;
                // Where is deferred, so the filter runs each time the result is enumerated,
                // against the inner sequence as it is at that moment.
                return sessions.Where(session => !IsInSession(session));
            }
        }

        public SessionMode SessionMode
        {
            get
            {
                // Getters read the inner manager when one is present, so a value changed directly
                // on it shows here even though the stored copy differs.
                if (callManager == null)
                {
                    return _sessionMode;
                }

                return callManager.SessionMode;
            }
            set
            {
                // Stored first so the value survives a null inner manager and is reapplied by
                // SetCurrentPBXCallManager.
                _sessionMode = value;
                if (callManager == null)
                {
                    return;
                }

                callManager.SessionMode = value;
            }
        }

        public int DefaultRingTime
        {
            get
            {
                if (callManager == null)
                {
                    return _defaultRingTime;
                }

                return callManager.DefaultRingTime;
            }
            set
            {
                _defaultRingTime = value;
                if (callManager == null)
                {
                    return;
                }

                callManager.DefaultRingTime = value;
            }
        }

        public IDialplanProvider DialplanProvider
        {
            get
            {
                if (callManager == null)
                {
                    return dialplanProvider;
                }

                return callManager.DialplanProvider;
            }
            set
            {
                dialplanProvider = value;
                if (callManager == null)
                {
                    return;
                }

                callManager.DialplanProvider = value;
            }
        }

        public ISessionContainer SessionContainer
        {
            get
            {
                if (callManager == null)
                {
                    return new NullSessionContainer();
                }

                return callManager.SessionContainer;
            }
        }

        public event System.EventHandler<VoIPEventArgs<ISession>> SessionClosed;

        public event System.EventHandler<VoIPEventArgs<ISession>> SessionCreated;

        /// <summary>
        /// Without an inner manager the call is dropped silently, and the other routing overloads
        /// do the same.
        /// </summary>
        public void RouteCall(IBaseCall caller)
        {
            if (callManager == null)
            {
                return;
            }

            callManager.RouteCall(caller);
        }

        public void RouteCall(ISessionCall caller)
        {
            if (callManager == null)
            {
                return;
            }

            callManager.RouteCall(caller);
        }

        public void RouteCall(IBaseCall caller, Destination destination)
        {
            if (callManager == null)
            {
                return;
            }

            callManager.RouteCall(caller, destination);
        }

        public void RouteSessionCall(IBaseCall caller, string masterSessionID, string parentSessionID, string sessionId)
        {
            if (callManager == null)
            {
                return;
            }

            callManager.RouteSessionCall(caller, masterSessionID, parentSessionID, sessionId);
        }

        public List<Destination> GetRoutingHistory(string callID)
        {
            if (callManager == null)
            {
                return new List<Destination>();
            }
            return callManager.GetRoutingHistory(callID);
        }

        #endregion

        internal void SetSessionMode(PBXConfig pbxConfig)
        {
            // Goes through the property setter, so the mode is stored and, when an inner manager
            // is set, applied at once: RelayedCalls true gives Proxy and false gives P2P.
            SessionMode = pbxConfig.RelayedCalls ? SessionMode.Proxy : SessionMode.P2P;
        }

        private bool IsInSession(ISession session)
        {
            // A "LicenseExtension" owner on either side is enough to hide the session from both
            // the forwarded events and ActiveSessions.
            if (session.CalleeInfo.Owner.Type == "LicenseExtension")
            {
                return true;
            }

            if (session.CallerInfo.Owner.Type == "LicenseExtension")
            {
                return true;
            }

            return false;
        }
    }
}
