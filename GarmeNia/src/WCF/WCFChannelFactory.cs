/*
 * Builds WCF net.tcp clients for local services, addressed by the full name of their contract
 * type. CreateChannel caches one ChannelFactory per contract in a shared concurrent map. It
 * replaces a cached factory once that factory is closed, closing or faulted. Each new channel is
 * wrapped in WcfClientWrapper, whose Dispose aborts it. CreateDuplexChannel instead returns an
 * uncached duplex factory. Every factory uses the same binding setup, with fixed timeouts and
 * message limits.
 */
using System;
using System.Collections.Concurrent;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace GarmeNia.WCF
{
    public static class WCFChannelFactory
    {
        #region Consts

        /// <summary>
        /// One limit of 5,000,000 applies to the buffer size, the received message size, and the
        /// reader quotas for array length and string content.
        /// </summary>
        private const int MAX_MESSAGE_SIZE = 5000000;
        #endregion

        #region Properties

        /// <summary>
        /// Keyed by contract full name. Values are typed as object because each entry holds a
        /// ChannelFactory of a different T, which GetFactory casts back.
        /// </summary>
        private static ConcurrentDictionary<string, object> channelFactories = new ConcurrentDictionary<string, object>();

        #endregion

        #region Methods
        public static WcfClientWrapper<T> CreateChannel<T>() where T : class
        {
            var serviceType = typeof(T);
            string serviceFullName = serviceType.FullName;
            // Under Mono, aborting a channel disposes its factory's inner channel factory, and with it
            // every other channel of that factory, while the factory still reads Opened: there each
            // channel gets a factory of its own.
            var channelFactory = Type.GetType("Mono.Runtime") != null ? CreateFactory<T>(serviceFullName) : GetFactory<T>(serviceFullName);
            // A factory that is closed, closing or faulted cannot create channels, so a fresh one
            // is built for this contract.
            if (CheckFaultedState(channelFactory))
            {
                var newChannelFactory = CreateFactory<T>(serviceFullName);
                // TryUpdate swaps only if the map still holds this stale factory. If another
                // thread has already replaced it, the freshly built factory is aborted and
                // dropped, and any error from Abort is ignored.
                if (channelFactories.TryUpdate(serviceFullName, newChannelFactory, channelFactory))
                {
                    channelFactory = newChannelFactory;
                }
                else
                {
                    try
                    {
                        newChannelFactory.Abort();
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The wrapper takes ownership of the new channel; disposing the wrapper aborts the
            // channel.
            return new WcfClientWrapper<T>(channelFactory.CreateChannel());
        }
        /// <summary>
        /// Created, Opening and Opened count as usable; only Closed, Closing and Faulted trigger
        /// replacement.
        /// </summary>
        private static bool CheckFaultedState<T>(ChannelFactory<T> factory)
        {
            return factory.State == CommunicationState.Closed || factory.State == CommunicationState.Closing || factory.State == CommunicationState.Faulted;
        }

        private static ChannelFactory<T> GetFactory<T>(string fullName)
        {
            // Under contention GetOrAdd may run CreateFactory more than once, but only one result
            // is stored and every caller gets that one. If the stored entry is not a
            // ChannelFactory of this T, the as-cast yields null and an uncached factory is used
            // instead.
            var channelFactory = channelFactories.GetOrAdd(fullName, CreateFactory<T>) as ChannelFactory<T>;
            if (null != channelFactory)
            {
                return channelFactory;
            }
            else
            {
                return CreateFactory<T>(fullName);
            }
        }

        private static ChannelFactory<T> CreateFactory<T>(string fullName)
        {
            string endpoint = string.Format("net.tcp://localhost:32103/{0}", fullName);
            return new ChannelFactory<T>(CreateBinding(fullName), new EndpointAddress(endpoint));
        }

        /// <summary>
        /// Returns a new, uncached duplex factory that uses callback as the callback instance. The
        /// caller creates channels from it and must close it.
        /// </summary>
        public static DuplexChannelFactory<T> CreateDuplexChannel<T>(object callback)
        {
            string fullName = typeof(T).FullName;
            string endpoint = string.Format("net.tcp://localhost:32103/{0}", fullName);
            return new DuplexChannelFactory<T>(callback, CreateBinding(fullName), endpoint);
        }

        private static NetTcpBinding CreateBinding(string fullName)
        {
            // The one-second OpenTimeout makes an unreachable local service fail fast.
            // ReceiveTimeout limits idle waits to one minute. A pool size of zero keeps no buffers
            // pooled.
            return new NetTcpBinding()
            {
                OpenTimeout = TimeSpan.FromSeconds(1),
                ReceiveTimeout = TimeSpan.FromMinutes(1),
                MaxBufferSize = MAX_MESSAGE_SIZE,
                MaxReceivedMessageSize = MAX_MESSAGE_SIZE,
                ReaderQuotas = { MaxArrayLength = MAX_MESSAGE_SIZE, MaxStringContentLength = MAX_MESSAGE_SIZE },
                MaxBufferPoolSize = 0,
            };
        }
        #endregion
    }

    /// <summary>
    /// Owns one client proxy and its IClientChannel view, and is used in using blocks as in
    /// WCFServiceUtil.
    /// </summary>
    public class WcfClientWrapper<TProxy> : IDisposable where TProxy : class
    {
        TProxy service;
        IClientChannel clientChannel;

        public WcfClientWrapper(TProxy service)
        {
            this.service = service;
            // Proxies from ChannelFactory.CreateChannel implement IClientChannel; any other object
            // makes this cast throw.
            clientChannel = (IClientChannel)this.service;
        }

        /// <summary>
        /// A wrapper that is never disposed still aborts its channel when it is finalized.
        /// </summary>
        ~WcfClientWrapper()
        {
            Dispose(false);
        }

        public TProxy Service
        {
            get
            {
                return service;
            }
        }

        public CommunicationState State
        {
            get
            {
                return ((IClientChannel)service).State;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is skipped, so the channel is aborted only
            // from here.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both paths abort rather than close, dropping the channel at once without waiting for
        /// pending work. The flag is not consulted, and any exception from Abort is swallowed.
        /// </summary>
        public void Dispose(bool disposing)
        {
            try
            {
                clientChannel.Abort();                
            }
            catch { }
        }
    }
}
