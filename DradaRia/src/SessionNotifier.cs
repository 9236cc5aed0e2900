using System;
using DradaRia.Config;
using DradaRia.Notification;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP;
using VeltaBex.GartaTor.Notifications;

namespace DradaRia
{
    /// <summary>
    /// Sends a CallChanged notification to HttpSettings.SessionChangedUrl when a call is created, changes state or finishes.
    /// </summary>
    class SessionNotifier
    {
        private ICallManager callManager;

        public void Start()
        {
            callManager = ServiceLocator.GetService<ICallManager>();
            callManager.SessionCreated += CallManagerOnSessionCreated;
            callManager.SessionClosed += CallManagerOnSessionClosed;
        }

        private void CallManagerOnSessionCreated(object sender, VoIPEventArgs<ISession> e)
        {
            e.Item.SessionStateChanged += SessionOnStateChanged;
            Send(e.Item, e.Item.SessionState.ToString());
        }

        private void CallManagerOnSessionClosed(object sender, VoIPEventArgs<ISession> e)
        {
            e.Item.SessionStateChanged -= SessionOnStateChanged;
            Send(e.Item, "Completed");
        }

        private void SessionOnStateChanged(object sender, SessionStateChangeEventArgs e)
        {
            Send((ISession)sender, e.SessionState.ToString());
        }

        private void Send(ISession session, string state)
        {
            var url = ServiceLocator.GetService<IHttpConfigStore>().Settings.SessionChangedUrl;
            if (string.IsNullOrEmpty(url) || session.CallerInfo == null || session.CalleeInfo == null)
                return;
            var notification = new SessionChangedNotification(session, state);
            ServiceLocator.GetService<IHttpNotificationSender>().SendNotificationWaitResponse(notification, url);
        }
    }
}
