/*
 * Pushes live call events to one duplex client through its callback channel. The constructor takes
 * the callback channel from the current operation context and attaches handlers for session
 * creation and closing, for packet capture completion and, when that service exists, for recording
 * completion. Each handler builds its payload and calls the client inside
 * UnsubscribeIfExceptionTrown. The first failed callback therefore aborts the channel and detaches
 * those handlers. A state-change handler is attached to every created session, so each call leg
 * also reports its state changes.
 */
using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using log4net;
using VeltaBex;
using GarmeNia;
using VeltaBex.CallHistory;
using VeltaBex.CallRecording;
using VeltaBex.Config.Addressbook;
using VeltaBex.CountryCode;
using VeltaBex.GUI.Extension;
using VeltaBex.Log;
using GarmeNia.DAO;
using GarmeNia.ServiceLocator;
using GarmeNia.Util;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using GarmeNia.Util.PacketLog;
using GarmeNia.WCF;
using VeltaBex.Addressbook;

namespace MelleTra.CallHistory.Hubs.SessionNotification
{
    [WCFService(typeof(SessionNotificationService), typeof(ISessionNotificationService), PerCall = false)]
    public class SessionNotificationService : ISessionNotificationService
    {
        /// <summary>
        /// This fixed identifier is passed as the address book to search whenever caller or dialed
        /// numbers are looked up.
        /// </summary>
        private const string DefaultAddressbookId = "A48E64A2-CD69-4D31-B5CA-D8345FF7E5D3";

        private readonly ISessionNotificationSubscriber _sessionNotificationSubscriber;
        private readonly ICallManager _callManager;
        private readonly ICallRecordingNotificationService _recordingNotificationService;
        private readonly IExtensionProviderManager _extensionProviderManager;
        private readonly ICountryCodeService _countryCodeService;
        private readonly IAddressbookService _addressbookService;
        private readonly ILog _logger;
        private readonly IPacketLogger _packetLogger;

        public SessionNotificationService()
        {
            // This must run inside a service operation, because OperationContext.Current supplies
            // the callback channel of the client that opened the connection.
            _sessionNotificationSubscriber = OperationContext.Current.GetCallbackChannel<ISessionNotificationSubscriber>();
            _callManager = ServiceLocator.GetService<ICallManager>();
            _recordingNotificationService = ServiceLocator.GetService<ICallRecordingNotificationService>();
            _extensionProviderManager = ServiceLocator.GetService<IExtensionProviderManager>();
            _countryCodeService = ServiceLocator.GetService<ICountryCodeService>();
            _packetLogger = ServiceLocator.GetService<IPacketLogger>();
            _addressbookService = ServiceLocator.GetService<IAddressbookService>();
            _logger = LogManager.GetLogger("ZenvoNo.Hubs.SessionNotificationService");
            // These subscriptions keep this instance alive on the shared services until
            // UnsubscribeIfExceptionTrown removes them.
            _callManager.SessionCreated += callManager_SessionCreated;
            _callManager.SessionClosed += callManager_SessionClosed;
            _packetLogger.CaptureCompleted += PacketLoggerOnCaptureCompleted;

            if (_recordingNotificationService != null)
            {
                _recordingNotificationService.CallRecordingCompleted += recordingNotificationService_CallRecordingCompleted;
            }
        }

        private void PacketLoggerOnCaptureCompleted(object sender, GenericEventArgs<string> genericEventArgs)
        {
            // The event item is passed to the client unchanged.
            UnsubscribeIfExceptionTrown(()=> _sessionNotificationSubscriber.WiresharkLogCreated(genericEventArgs.Item));
        }

        private void recordingNotificationService_CallRecordingCompleted(object sender, CallRecordingInfo e)
        {
            // A path without ';' means the recording produced one file; CallRecordingContext joins
            // several files with ';', so "a.wav;b.wav" is reported as false.
            UnsubscribeIfExceptionTrown(
                () => _sessionNotificationSubscriber.RecordingCompleted(e.MasterSessionId, !e.RecordingPath.Contains(";")));
        }

        /// <summary>
        /// Any exception from a client callback, including one raised while building the payload
        /// inside the action, is treated as a lost client. It is logged rather than rethrown.
        /// </summary>
        private void UnsubscribeIfExceptionTrown(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // The channel is aborted before the handlers are detached, and the detaching does
                // not depend on the abort succeeding.
                CloseConnection();
                _logger.LogWithCode(PBXLogCodes.CALL_HISTORY_WEBSOCKET_PROBLEM, e.Message);
                _callManager.SessionCreated -= callManager_SessionCreated;
                _callManager.SessionClosed -= callManager_SessionClosed;
                _packetLogger.CaptureCompleted -= PacketLoggerOnCaptureCompleted;
                if (_recordingNotificationService != null)
                {
                    _recordingNotificationService.CallRecordingCompleted -= recordingNotificationService_CallRecordingCompleted;
                }
            }
        }

        private void CloseConnection()
        {
            try
            {
                // Abort failures are swallowed, so unsubscribing still takes place even when the
                // channel is already faulted or missing.
                OperationContext.Current.Channel.Abort();
            }
            catch (Exception)
            {
            }
        }

        private void callManager_SessionClosed(object sender, Ozeki.VoIP.VoIPEventArgs<ISession> e)
        {
            var session = e.Item;
            // This looks for any still-active leg that shares the closed session's master id.
            var outgoingSession = _callManager.ActiveSessions.Where(item => item.MasterSessionID == session.MasterSessionID).OrderByDescending(item => item.StartTime).FirstOrDefault();
             
            // The close is reported only when no leg of the call remains active, so closing one
            // leg of a forwarded call sends nothing.
            if (outgoingSession == null)
            {
                UnsubscribeIfExceptionTrown(() => _sessionNotificationSubscriber.NotifySessionClosed(new SessionInfo(session)));
            }
        }

        private void callManager_SessionCreated(object sender, Ozeki.VoIP.VoIPEventArgs<ISession> e)
        {
            // Only the master leg, whose session id equals its master id, produces a created
            // notification. Later legs of the same call only get state-change tracking.
            if (e.Item.MasterSessionID == e.Item.SessionID)
            {
                UnsubscribeIfExceptionTrown(() => 
                {
                    var sessionInfo = new SessionInfo(e.Item);
                    ExtensionInfo source = _extensionProviderManager.GetExtensionInfo(sessionInfo.Source);
                    ExtensionInfo destination = _extensionProviderManager.GetExtensionInfo(sessionInfo.Destination);
                    bool integrateAddressbook = _addressbookService != null &&
                                                _addressbookService.GetAddressbookConfiguration().IntegrateWithCallHistory;

                    if (source != null)
                    {
                        // For a known extension the raw text becomes a link. For example,
                        // extension 101 with controller C and action A gives <a
                        // href='/C/A?id=101'>101</a>, and a SIP extension with display name Desk
                        // gets " (Desk)" appended.
                        sessionInfo.SourceUrl = string.Format("<a href='/{0}/{1}?id={2}'>{2}</a>", WebUtility.HtmlEncode(source.DetailsURL.Controller),
                            WebUtility.HtmlEncode(source.DetailsURL.Action), WebUtility.HtmlEncode(sessionInfo.Source));
                        if (source.DisplayType == "SIP extension" && !string.IsNullOrEmpty(source.DisplayName))
                            sessionInfo.SourceUrl += string.Format(" ({0})", WebUtility.HtmlEncode(source.DisplayName));
                        else if (source.DisplayType == "Ring group" && !string.IsNullOrEmpty(source.Description))
                            sessionInfo.SourceUrl += string.Format(" ({0})", WebUtility.HtmlEncode(source.Description));
                    }
                    if (destination != null)
                    {
                        sessionInfo.DestinationUrl = string.Format("<a href='/{0}/{1}?id={2}'>{2}</a>", WebUtility.HtmlEncode(destination.DetailsURL.Controller),
                            WebUtility.HtmlEncode(destination.DetailsURL.Action), WebUtility.HtmlEncode(sessionInfo.Destination));
                        if (destination.DisplayType == "SIP extension" && !string.IsNullOrEmpty(destination.DisplayName))
                            sessionInfo.DestinationUrl += string.Format(" ({0})", WebUtility.HtmlEncode(destination.DisplayName));
                        else if (destination.DisplayType == "Ring group" && !string.IsNullOrEmpty(destination.Description))
                            sessionInfo.DestinationUrl += string.Format(" ({0})", WebUtility.HtmlEncode(destination.Description));
                    }

                    // Country-code markup is used only for numbers of at least 8 characters.
                    // "+3612345678" gets it, while "1234" stays as encoded text.
                    if (!string.IsNullOrEmpty(sessionInfo.CallerId) && sessionInfo.CallerId.Length >= 8)
                    {
                        sessionInfo.CallerIdUrl = _countryCodeService.GetCountryCodeInformationHtml(sessionInfo.CallerId);
                    }
                    var calleeDialed = e.Item.CalleeInfo.DialInfo.Dialed;
                    // The length test checks the caller-side dialed value, but the markup is built
                    // from the callee-side dialed number.
                    if (!string.IsNullOrEmpty(sessionInfo.Dialed) && sessionInfo.Dialed.Length >= 8 && !string.IsNullOrEmpty(calleeDialed))
                    {
                        sessionInfo.DialedUrl = _countryCodeService.GetCountryCodeInformationHtml(calleeDialed);
                    }
                    if (!string.IsNullOrEmpty(sessionInfo.Dialed) || !string.IsNullOrEmpty(e.Item.CalleeInfo.DialInfo.Dialed))
                    {
                        // The callee-side dialed number is preferred and the caller-side one is
                        // the fallback.
                        string calledNumber = !string.IsNullOrEmpty(e.Item.CalleeInfo.DialInfo.Dialed)
                            ? e.Item.CalleeInfo.DialInfo.Dialed
                            : sessionInfo.Dialed;
                        if (integrateAddressbook)
                        {
                            // The tooltip markup is appended to whatever DialedUrl already holds,
                            // either the country-code markup or the encoded raw value.
                            AddressbookEntry entry = _addressbookService.GetEntryByPhoneNumber(calledNumber, DefaultAddressbookId, null);
                            if (entry != null)
                                sessionInfo.DialedUrl += entry.GetQtipHtml(calledNumber);
                        }
                    }
                    if (!string.IsNullOrEmpty(sessionInfo.CallerId))
                    {
                        if (integrateAddressbook)
                        {
                            AddressbookEntry entry = _addressbookService.GetEntryByPhoneNumber(sessionInfo.CallerId, DefaultAddressbookId, null);
                            if (entry != null)
                                sessionInfo.CallerIdUrl += entry.GetQtipHtml(sessionInfo.CallerId);
                        }
                    }
                    // This runs inside the same guard, so a failed lookup or send unsubscribes the
                    // client.
                    _sessionNotificationSubscriber.NotifySessionCreated(sessionInfo);
                });
            }
            // This is attached for every leg, master or not.
            e.Item.SessionStateChanged += Item_SessionStateChanged;
        }

        private void Item_SessionStateChanged(object sender, SessionStateChangeEventArgs e)
        {
            var session = (ISession)sender;
            var sessionInfo = new SessionInfo(session);
            // When a leg finishes, the reported state comes from the newest active leg of the same
            // call. The client then keeps seeing the call as live while another leg continues.
            if (session.SessionState.IsCompleted())
            {
                var outgoingSession = _callManager.ActiveSessions.Where(item => item.MasterSessionID == session.MasterSessionID)
                    .OrderByDescending(item => item.StartTime).FirstOrDefault();
                if (outgoingSession != null)
                {
                    sessionInfo.SessionState = outgoingSession.SessionState.ToString();
                }
            }
            UnsubscribeIfExceptionTrown(() => _sessionNotificationSubscriber.NotifySessionStateChanged(sessionInfo));
        }

        /// <summary>
        /// This does nothing and changes no state.
        /// </summary>
        public void Ping()
        {
        }
    }
}
