/*
 * Relays live session notifications from a remote session notification service to every browser
 * connected to the call history SignalR hub. The constructor looks up the hub context, opens a
 * duplex WCF channel and prepares a 5-second timer, which does not run until Start is called. Each
 * tick pings the service, and any failure discards the channel and builds a new one under a lock.
 * The notification methods turn each event into a hub call on all clients.
 */
using System;
using VeltaBex.GUI.CallHistory;
using System.ServiceModel;
using Microsoft.AspNet.SignalR;
using MelleTra.CallHistory.Hubs.SessionNotification;
using System.Timers;
using GarmeNia.WCF;
using System.Web.Script.Serialization;
using System.Web.Helpers;

namespace MelleTra.GUI.CallHistory {
    public class SessionNotificationSubscriber : ISessionNotificationSubscriber{
        /// <summary>
        /// Guards InitWCFService so that overlapping timer ticks, which System.Timers.Timer can
        /// raise on different pool threads, cannot rebuild the factory and channel at the same
        /// time.
        /// </summary>
        private object sync = new object();                  
        private IHubContext callHistoryHub;
        private DuplexChannelFactory<ISessionNotificationService> factory;
        private ISessionNotificationService service;
        private Timer timer;

        public SessionNotificationSubscriber() {
            callHistoryHub = GlobalHost.ConnectionManager.GetHubContext<CallHistoryHub>();
            InitWCFService();
            // Interval in milliseconds, so the service is pinged every 5 seconds once Start is
            // called.
            timer = new Timer(5000);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }

        public void Start() {
            timer.Start();
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e) {
            try {
                // Any exception, whether the service faulted or is unreachable, is taken to mean
                // the channel is unusable and leads to a full rebuild on this tick.
                service.Ping();
            }catch(Exception) {
                InitWCFService();
            }
        }

        public void NotifySessionCreated(SessionInfo sessionInfo) {
            callHistoryHub.Clients.All.sessionCreated(Json.Encode(sessionInfo));
        }

        public void NotifySessionStateChanged(SessionInfo sessionInfo) {            
            // The two false flags set this call apart from the close and recording calls, which
            // pass true for the third argument.
            callHistoryHub.Clients.All.refreshSession(sessionInfo.MasterSessionId, sessionInfo.SessionState, false, false);
        }

        public void NotifySessionClosed(SessionInfo sessionInfo) {
            callHistoryHub.Clients.All.refreshSession(sessionInfo.MasterSessionId, sessionInfo.SessionState, true, false);
        }

        public void RecordingCompleted(string sessionId,bool canPlay) {
            // No session state is sent here, only the id. The extra canPlay argument follows the
            // same two true flags.
            callHistoryHub.Clients.All.refreshSession(sessionId, null, true, true, canPlay);
        }

        public void WiresharkLogCreated(string sessionId) {
            callHistoryHub.Clients.All.wiresharkLogCreated(sessionId);
        }

        private void InitWCFService() {
            lock (sync) {
                try {
                    if(factory != null) {
                        // Abort rather than Close, and any exception is ignored, so a factory that
                        // is already faulted cannot stop a new channel from being built.
                        factory.Abort();
                    }
                }catch{}
                // The subscriber passes itself to the duplex channel helper, which is how a duplex
                // channel is usually given its callback object.
                factory = WCFChannelFactory.CreateDuplexChannel<ISessionNotificationService>(this);
                service = factory.CreateChannel();
            }
        }
    }
}
