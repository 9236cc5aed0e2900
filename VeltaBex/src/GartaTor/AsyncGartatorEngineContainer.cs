using System.Collections.Generic;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// Holds engines that run a batch on their own, so that they stay alive until they complete.
    /// </summary>
    public sealed class AsyncGartatorEngineContainer
    {
        public static readonly AsyncGartatorEngineContainer Instance = new AsyncGartatorEngineContainer();

        private readonly HashSet<GartaTorEngine> _engines = new HashSet<GartaTorEngine>();

        private AsyncGartatorEngineContainer()
        {
        }

        public bool TryAdd(GartaTorEngine engine)
        {
            lock (_engines)
                return _engines.Add(engine);
        }

        public bool TryRemove(GartaTorEngine engine)
        {
            lock (_engines)
                return _engines.Remove(engine);
        }
    }
}
