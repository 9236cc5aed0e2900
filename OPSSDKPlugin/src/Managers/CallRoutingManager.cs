/*
 * Keeps at most one call routing interceptor per OPS client registered with the PBX dialplan
 * provider, driven by that client's events. Adding a client only subscribes to its events. A
 * SetCallRoutingInterceptor event with true creates and registers an interceptor, and one with
 * false removes it. Disconnected, switching off and removal of the client all go through
 * RemoveInterceptor. RemoveInterceptor takes the interceptor out of the map, disposes it and
 * unregisters it from the dialplan. Client removal also detaches both handlers.
 */
using System;
using System.Collections.Concurrent;
using Ozeki.VoIP.PBX;
using VeltaBex;
using GarmeNia.ServiceLocator;

namespace OPSSDKPlugin.Managers
{
    internal class CallRoutingManager : BaseOpsSdkManager
    {
        private const string loggerName = "OPSSDK.CallRoutingManager";
        /// <summary>
        /// Client to its registered interceptor; having an entry means the interceptor is
        /// registered with the dialplan.
        /// </summary>
        private ConcurrentDictionary<OPSClient, CallRoutingInterceptor> interceptors;
        private IPhoneSystemDialplanProvider dialplanProvider;

        public CallRoutingManager()
            : base(loggerName)
        {
            dialplanProvider = ServiceLocator.GetService<IPhoneSystemDialplanProvider>();
            interceptors = new ConcurrentDictionary<OPSClient, CallRoutingInterceptor>();
        }

        private void Add(OPSClient client)
        {
            // No interceptor exists yet; one is made only when the client enables routing through
            // this event.
            client.SetCallRoutingInterceptor += client_SetCallRoutingInterceptor;
            client.Disconnected += client_Disconnected;
        }

        private void client_Disconnected(object sender, EventArgs e)
        {
            OPSClient client = (OPSClient)sender;
            RemoveInterceptor(client);
        }

        private void client_SetCallRoutingInterceptor(object sender, OPSSDKCommon.GenericEventArgs<bool> e)
        {
            OPSClient client = (OPSClient)sender;

            if (e.Item)
            {
                // A client that already holds an interceptor keeps it, so a second enable does not
                // register another one with the dialplan.
                if (!interceptors.ContainsKey(client))
                    interceptors.TryAdd(client, AddInterceptor(client));
            }
            else
            {
                // Disabling a client that has no interceptor does nothing, because TryRemove finds
                // no entry.
                RemoveInterceptor(client);
            }
        }

        private CallRoutingInterceptor AddInterceptor(OPSClient opsClient)
        {
            CallRoutingInterceptor interceptor = new CallRoutingInterceptor(opsClient);
            // Registration with the dialplan happens here, before the interceptor is stored in the
            // map.
            dialplanProvider.RegisterInterceptor(interceptor);
            return interceptor;
        }

        private void RemoveInterceptor(OPSClient client)
        {
            CallRoutingInterceptor interceptor;

            // TryRemove lets only one of several concurrent removals (disconnect, disable, client
            // removal) dispose and unregister.
            if (interceptors.TryRemove(client, out interceptor))
            {
                // Disposing first releases any routing call still waiting on this client, which
                // then gets a null destination.
                interceptor.Dispose();
                dialplanProvider.UnregisterInterceptor(interceptor);
            }
        }

        protected override void OpsClientAdded(OPSClient client)
        {
            Add(client);
        }

        protected override void OpsClientRemoved(OPSClient client)
        {
            client.SetCallRoutingInterceptor -= client_SetCallRoutingInterceptor;
            client.Disconnected -= client_Disconnected;
            // Runs after the handlers are detached, so no new enable event can add an interceptor
            // for this client afterward.
            RemoveInterceptor(client);
        }
    }
}
