using VelneZa.Client.Clients;
using System.Collections.Concurrent;

namespace VelneZa.CallHandlers
{
    /// <summary>
    /// Process-wide registry of handlers keyed by exchange call id. It is used to reach the handler
    /// on the other leg of a session.
    /// </summary>
    internal class CallHandlerContainer
    {
        private static CallHandlerContainer instance = new CallHandlerContainer();

        private ConcurrentDictionary<string, AbstractCallHandler> callHandlers;

        private CallHandlerContainer()
        {
            callHandlers = new ConcurrentDictionary<string, AbstractCallHandler>();
        }

        public static CallHandlerContainer Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// When the id is already present, the first handler is kept and this one is silently
        /// dropped.
        /// </summary>
        public void TryAdd(AbstractCallHandler callHandler)
        {
            callHandlers.TryAdd(callHandler.CallId, callHandler);
        }

        /// <summary>
        /// Removes by key, so it removes whichever handler holds that call id.
        /// </summary>
        public void TryRemove(AbstractCallHandler callHandler)
        {
            AbstractCallHandler removedHandler;
            callHandlers.TryRemove(callHandler.CallId, out removedHandler);
        }

        /// <summary>
        /// Returns null when no handler has that id.
        /// </summary>
        public AbstractCallHandler TryGet(string otherPartyCallId)
        {
            AbstractCallHandler foundHandler;
            callHandlers.TryGetValue(otherPartyCallId, out foundHandler);
            return foundHandler;
        }
    }
}
