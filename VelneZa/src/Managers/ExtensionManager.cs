using System;
using Ozeki.VoIP;
using VelneZa.Client.Clients;
using VelneZa.Info;
using VeltaBex.GUI.Extension;
using VeltaBex.NotificationManager;
using GarmeNia.ServiceLocator;

namespace VelneZa.Managers
{
    /// <summary>
    /// Extension manager for javascript plugin
    /// </summary>
    class ExtensionManager
    {
        /// <summary>
        /// Client container
        /// </summary>
        private IRtmpClientContainer _rtmpClientContainer;

        /// <summary>
        /// Extension provider manager
        /// </summary>
        private IExtensionProviderManager _extensionProviderManager;

        /// <summary>
        /// Notification manager
        /// </summary>
        private INotificationManager _notificationManager;

        /// <summary>
        /// Constructor of the extension manager
        /// </summary>
        public ExtensionManager()
        {
            // The add/remove handlers keep per-client subscriptions in step with the container.
            // Clients already present never raise RtmpClientAdded, so the loop below wires them.
            _rtmpClientContainer = ServiceLocator.GetService<IRtmpClientContainer>();
            _rtmpClientContainer.RtmpClientAdded += RtmpClientContainerOnRtmpClientAdded;
            _rtmpClientContainer.RtmpClientRemoved += RtmpClientContainerOnRtmpClientRemoved;

            _extensionProviderManager = ServiceLocator.GetService<IExtensionProviderManager>();
            _extensionProviderManager.ExtensionRemoved += ExtensionProviderManagerOnExtensionRemoved;
            _extensionProviderManager.ExtensionAdded += ExtensionProviderManagerOnExtensionAdded;

            _notificationManager = ServiceLocator.GetService<INotificationManager>();
            _notificationManager.EntityStateChanged += NotificationManagerOnEntityStateChanged;

            // Wires clients that were connected before this manager was built; each must be
            // unwired by RtmpClientContainerOnRtmpClientRemoved with the same three handlers.
            foreach (RTMPClient c in _rtmpClientContainer.GetRtmpClients())
            {
                c.GetExtensionStatusRequestReceived += RtmpClientOnGetExtensionStatusRequestReceived;
                c.GetExtensionInfoRequestReceived += RtmpClientOnGetExtensionInfoRequestReceived;
                c.GetExtensionInfosRequestReceived += RtmpClientOnGetExtensionInfosRequestReceived;
            }
        }

        /// <summary>
        /// Handler for the event when an extension was added
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">Extension id of the added extension</param>
        private void ExtensionProviderManagerOnExtensionAdded(object sender, VoIPEventArgs<string> voIPEventArgs)
        {
            // The outer catch covers the lookup and the conversion. If either throws, no client is
            // notified of this extension.
            try
            {
                string extensionId = voIPEventArgs.Item;
                ExtensionInfo extensionInfo = _extensionProviderManager.GetExtensionInfo(extensionId);
                // An id the provider cannot resolve is dropped without notifying anyone.
                if (extensionInfo == null)
                {
                    return;
                }
                

                // Converted once and the same object is sent to every client.
                var info = new Info.Extension.ExtensionInfo(extensionInfo);

                foreach (RTMPClient client in _rtmpClientContainer.GetRtmpClients())
                {
                    // Only clients whose token allows information queries receive extension
                    // broadcasts. The request handlers apply the same rule.
                    if (client.SecurityToken.AllowInformationQueries)
                    {
                        // Per-client try so that one failing client does not stop the broadcast to
                        // the remaining clients.
                        try
                        {
                            client.ExtensionInfoReceived(extensionId, info);
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Handler for the event when an extension was removed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">Extension id of the removed extension</param>
        private void ExtensionProviderManagerOnExtensionRemoved(object sender, VoIPEventArgs<string> voIPEventArgs)
        {
            // Same broadcast pattern as the added handler. Only the id is sent, because a removed
            // extension has no info left to look up.
            try
            {
                string extensionId = voIPEventArgs.Item;
                foreach (RTMPClient client in _rtmpClientContainer.GetRtmpClients())
                {
                    if (client.SecurityToken.AllowInformationQueries)
                    {
                        try
                        {
                            client.ExtensionRemoved(extensionId);
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Handler for the event when the state of an entity was changed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="stateChangedEventArgs">Informations about the state change</param>
        private void NotificationManagerOnEntityStateChanged(object sender, StateChangedEventArgs stateChangedEventArgs)
        {
            try
            {
                // Status changes are pushed to every client allowed to query information,
                // regardless of which extension changed.
                string extensionId = stateChangedEventArgs.ExtensionId;

                foreach (RTMPClient client in _rtmpClientContainer.GetRtmpClients())
                {
                    if (client.SecurityToken.AllowInformationQueries)
                    {
                        try
                        {
                            // The detailed status is sent as an empty string here, while the
                            // per-request reply sends the provider's DetailedStatus.
                            client.ExtensionStatusReceived(extensionId, stateChangedEventArgs.Status, string.Empty);
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Handler for the event when a client requests the informations of every extension
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="eventArgs">Event arguments</param>
        private void RtmpClientOnGetExtensionInfosRequestReceived(object sender, EventArgs eventArgs)
        {
            // Requests from senders that are not RTMP clients, or whose token forbids information
            // queries, get no reply at all, not even an error.
            var client = sender as RTMPClient;
            if (client == null)
            {
                return;
            }

            if (!client.SecurityToken.AllowInformationQueries)
            {
                return;
            }

            try
            {
                // One ExtensionInfoReceived call per extension, keyed by the converted info's own
                // id. An exception stops the loop: extensions already sent stay sent, and the
                // client gets a single error with the exception message.
                foreach (ExtensionInfo extensionInfo in _extensionProviderManager.GetExtensionInfos())
                {
                    var info = new Info.Extension.ExtensionInfo(extensionInfo);
                    client.ExtensionInfoReceived(info.ExtensionId, info);
                }

            }
            catch (Exception e)
            {
                client.ErrorOccured(new ErrorInfo(string.Format("An error occured while retrieving extension informations: {0}", e.Message)));
            }
        }

        /// <summary>
        /// Handler for the event when an rtmp client is removed from client provider
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">The removed client</param>
        private void RtmpClientContainerOnRtmpClientRemoved(object sender, VoIPEventArgs<RTMPClient> voIPEventArgs)
        {
            // Mirrors the three subscriptions made on add, so the removed client no longer keeps
            // this manager's handlers attached.
            voIPEventArgs.Item.GetExtensionStatusRequestReceived -= RtmpClientOnGetExtensionStatusRequestReceived;
            voIPEventArgs.Item.GetExtensionInfoRequestReceived -= RtmpClientOnGetExtensionInfoRequestReceived;
            voIPEventArgs.Item.GetExtensionInfosRequestReceived -= RtmpClientOnGetExtensionInfosRequestReceived;
        }

        /// <summary>
        /// Handler for the event when an rtmp client is added to client provider
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">The added client</param>
        private void RtmpClientContainerOnRtmpClientAdded(object sender, VoIPEventArgs<RTMPClient> voIPEventArgs)
        {
            voIPEventArgs.Item.GetExtensionStatusRequestReceived += RtmpClientOnGetExtensionStatusRequestReceived;
            voIPEventArgs.Item.GetExtensionInfoRequestReceived += RtmpClientOnGetExtensionInfoRequestReceived;
            voIPEventArgs.Item.GetExtensionInfosRequestReceived += RtmpClientOnGetExtensionInfosRequestReceived;
        }

        /// <summary>
        /// Handler for the event when an rtpm client requests the status of an extension
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">Extension id which status is requested</param>
        private void RtmpClientOnGetExtensionStatusRequestReceived(object sender, VoIPEventArgs<string> voIPEventArgs)
        {
            // The status lookup follows the same gate as the info request: no reply for unknown
            // senders or clients without information-query rights.
            var client = sender as RTMPClient;
            if (client == null)
            {
                return;
            }

            if (!client.SecurityToken.AllowInformationQueries)
            {
                return;
            }

            string extensionId = voIPEventArgs.Item;
            try
            {
                ExtensionGUIStatus extensionGuiStatus = _extensionProviderManager.GetExtensionStatus(extensionId);
                // A null status is treated as an unknown id and reported to the requesting client
                // as "No such extension".
                if (extensionGuiStatus == null)
                {
                    client.ErrorOccured(new ErrorInfo(string.Format("An error occured while retrieving the status of extension {0}: {1}", extensionId, "No such extension")));
                    return;
                }

                // The status type is sent as its enum name text.
                client.ExtensionStatusReceived(extensionId, extensionGuiStatus.StatusType.ToString(), extensionGuiStatus.DetailedStatus);
            }
            catch (Exception e)
            {
                client.ErrorOccured(new ErrorInfo(string.Format("An error occured while retrieving the status of extension {0}: {1}", extensionId, e.Message)));
            }
        }

        /// <summary>
        /// Handler for the event when an rtmp client requests the information of an extension
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="voIPEventArgs">Extension id whose informations are requested</param>
        private void RtmpClientOnGetExtensionInfoRequestReceived(object sender, VoIPEventArgs<string> voIPEventArgs)
        {
            var client = sender as RTMPClient;
            if (client == null)
            {
                return;
            }

            if (!client.SecurityToken.AllowInformationQueries)
            {
                return;
            }

            string extensionId = voIPEventArgs.Item;
            try
            {
                ExtensionInfo extensionInfo = _extensionProviderManager.GetExtensionInfo(extensionId);
                // A null info is reported to the requester as "No such extension", unlike the
                // broadcast handler, which drops it silently.
                if (extensionInfo == null)
                {
                    client.ErrorOccured(new ErrorInfo(string.Format("An error occured while retrieving the information of extension {0}: {1}", extensionId, "No such extension")));
                    return;
                }

                var info = new Info.Extension.ExtensionInfo(extensionInfo);
                client.ExtensionInfoReceived(extensionId, info);
            }
            catch (Exception e)
            {
                client.ErrorOccured(new ErrorInfo(string.Format("An error occured while retrieving the information of extension {0}: {1}", extensionId, e.Message)));
            }
        }
    }
}
