/*
 * Base for managers that react to SDK clients joining and leaving. The constructor subscribes to
 * the client container's added and removed events and passes each client to the abstract
 * OpsClientAdded and OpsClientRemoved, where derived managers attach and detach their handlers. It
 * also creates a log4net logger under OPSSDK.Manager and offers helpers that run an action on
 * every current client and log failed broadcasts or responses.
 */
using System;
using OPSSDKPlugin.Container;
using GarmeNia.ServiceLocator;
using log4net;

namespace OPSSDKPlugin.Managers
{
    internal abstract class BaseOpsSdkManager
    {
        private IOpsClientContainer _opsClientContainer;
        protected ILog Logger;

        protected abstract void OpsClientAdded(OPSClient client);
        protected abstract void OpsClientRemoved(OPSClient client);


        protected BaseOpsSdkManager(string loggerName)
        {
            _opsClientContainer = ServiceLocator.GetService<IOpsClientContainer>();
            _opsClientContainer.OpsClientAdded += OpsClientContainerOnOpsClientAdded;
            _opsClientContainer.OpsClientRemoved += OpsClientContainerOnOpsClientRemoved;

            Logger = LogManager.GetLogger("OPSSDK.Manager." + loggerName);
        }

        /// <summary>
        /// Runs the action on each client the container returns at call time; an exception from one
        /// client stops the loop for the clients after it.
        /// </summary>
        protected void Broadcast(Action<OPSClient> action)
        {
            foreach (var client in _opsClientContainer.GetOpsClients())
            {
                action(client);
            }
        }

        protected void BroadcastError(string broadcastEvent, string errorMessage)
        {
            Logger.ErrorFormat("Error occured while broadcasting the event '{0}' to clients: {1}", broadcastEvent, errorMessage);
        }

        /// <summary>
        /// Only logs the failure; nothing is sent to any client.
        /// </summary>
        protected void RespondError(string respondEvent, string errorMessage)
        {
            Logger.ErrorFormat("Error occured while responding to query '{0}': {1}", respondEvent, errorMessage);
        }

        #region OPSSDK Event Handlers

        private void OpsClientContainerOnOpsClientRemoved(object sender, Ozeki.VoIP.VoIPEventArgs<OPSClient> voIPEventArgs)
        {
            OpsClientRemoved(voIPEventArgs.Item);
        }

        private void OpsClientContainerOnOpsClientAdded(object sender, Ozeki.VoIP.VoIPEventArgs<OPSClient> voIPEventArgs)
        {
            OpsClientAdded(voIPEventArgs.Item);
        }

        #endregion
    }
}
