/*
 * Relays the extension list and extension changes from the local extension provider and
 * notification services to connected OPS clients. The constructor subscribes to provider add and
 * remove events and to entity state changes, while OpsClientAdded and OpsClientRemoved attach and
 * detach each client's request for the full list. A list request is answered to the asking client
 * only. Add, remove and status events go out through Broadcast, and every path converts the
 * provider's record with GetExtensionInfo. Exceptions in the handlers are caught and reported as
 * error messages instead of propagating.
 */
using System;
using System.Linq;
using OPSSDKCommon.Model.Extension;
using VeltaBex.GUI.Extension;
using VeltaBex.NotificationManager;
using Ozeki.VoIP;
using GarmeNia.ServiceLocator;
using StateChangedEventArgs = VeltaBex.NotificationManager.StateChangedEventArgs;
using ExtensionInfo = OPSSDKCommon.Model.Extension.ExtensionInfo;

namespace OPSSDKPlugin.Managers
{
    internal class ExtensionManager : BaseOpsSdkManager
    {
        private const string LoggerName = nameof(ExtensionManager);

        private IExtensionProviderManager _extensionProviderManager;
        private INotificationManager _notificationManager;
        /// <summary>
        /// Last state change that got past the duplicate filter; only one event is remembered,
        /// shared across all extensions.
        /// </summary>
        private StateChangedEventArgs _previousStateChangedEventArgs;

        public ExtensionManager() : base(LoggerName)
        {
            // Subscriptions are made here, so extension and state events reach the handlers as
            // soon as the manager exists, even before any client is added.
            _extensionProviderManager = ServiceLocator.GetService<IExtensionProviderManager>();
            _extensionProviderManager.ExtensionAdded += ExtensionProviderManagerOnExtensionAdded;
            _extensionProviderManager.ExtensionRemoved += ExtensionProviderManagerOnExtensionRemoved;

            _notificationManager = ServiceLocator.GetService<INotificationManager>();
            _notificationManager.EntityStateChanged += NotificationManagerOnEntityStateChanged;
        }

        #region Ops Client events

        protected override void OpsClientAdded(OPSClient client)
        {
            client.ExtensionInfosRequested += ClientOnExtensionInfosRequested;
        }

        protected override void OpsClientRemoved(OPSClient client)
        {
            client.ExtensionInfosRequested -= ClientOnExtensionInfosRequested;
        }

        /// <summary>
        /// Builds the complete list on each request and replies only to the requesting client; a
        /// sender that is not an OPSClient is ignored. If listing or converting any extension
        /// throws, no partial list is sent and an error is reported instead.
        /// </summary>
        private void ClientOnExtensionInfosRequested(object sender, EventArgs eventArgs)
        {
            var client = sender as OPSClient;
            if(client == null) return;

            var extensionInfos = new System.Collections.Generic.List<ExtensionInfo>();
            try
            {
                extensionInfos.AddRange(_extensionProviderManager.GetExtensionInfos()
                    .Select(info => GetExtensionInfo(info)));

                client.OnExtensionInfosResponse(new ExtensionInfoModel(extensionInfos));
            }
            catch (Exception e)
            {
                RespondError("Extension infos requested", e.Message);
            }
        }

        #endregion

        #region Notificationmanager events

        private void NotificationManagerOnEntityStateChanged(object sender,
            StateChangedEventArgs stateChangedEventArgs)
        {
            try
            {
                // Drops an event whose extension id and status equal the previous accepted one.
                // Example: A busy, A busy forwards once; A busy, B busy, A busy forwards all
                // three, because only the last event is compared.
                if (stateChangedEventArgs == null ||
                    (_previousStateChangedEventArgs != null &&
                     _previousStateChangedEventArgs.ExtensionId == stateChangedEventArgs.ExtensionId &&
                     _previousStateChangedEventArgs.Status == stateChangedEventArgs.Status)) return;

                // Stored before the lookup, so an event for an unknown extension still becomes the
                // previous one for the next comparison.
                _previousStateChangedEventArgs = stateChangedEventArgs;

                var extInfo = _extensionProviderManager.GetExtensionInfo(stateChangedEventArgs.ExtensionId);
                if (extInfo == null) return;

                // The event's status string replaces the provider's StatusType in the outgoing
                // record.
                var commonExtensionInfo = GetExtensionInfo(extInfo, stateChangedEventArgs.Status);

                Broadcast(client => { client.OnExtensionStatusChanged(commonExtensionInfo); });
            }
            catch (Exception e)
            {
                BroadcastError("Extension state changed", e.Message);
            }
        }

        #endregion

        #region ExtensionManager events

        private void ExtensionProviderManagerOnExtensionRemoved(object sender, VoIPEventArgs<string> voIPEventArgs)
        {
            try
            {
                var extensionId = voIPEventArgs.Item;
                Broadcast(client => { client.OnExtensionRemoved(extensionId); });
            }
            catch (Exception e)
            {
                BroadcastError("Extension removed", e.Message);
            }
        }

        private void ExtensionProviderManagerOnExtensionAdded(object sender, VoIPEventArgs<string> voIPEventArgs)
        {
            try
            {
                var extensionId = voIPEventArgs.Item;
                // A lookup that throws or returns null ends in the catch, since GetExtensionInfo
                // dereferences its argument.
                var ext = _extensionProviderManager.GetExtensionInfo(extensionId);
                var commonExtensionInfo = GetExtensionInfo(ext);

                Broadcast(client => { client.OnExtensionAdded(commonExtensionInfo); });
            }
            catch (Exception e)
            {
                BroadcastError("Extension added", e.Message);
            }
        }

        #endregion

        /// <summary>
        /// Converts the provider's record to the client model; a given status fills both status
        /// arguments, otherwise StatusType.ToString() fills both.
        /// </summary>
        private ExtensionInfo GetExtensionInfo(VeltaBex.GUI.Extension.ExtensionInfo info, string status = null)
        {
            return new ExtensionInfo(info.Id, info.DisplayType, info.DisplayName, info.ExtensionType,
                status ?? info.StatusType.ToString(), status ?? info.StatusType.ToString(), info.Description,
                info.ClientInfo);
        }
    }
}
