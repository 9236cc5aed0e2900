/*
 * Thread-safe registry of running VoIP provider outside lines, keyed by line ID. Adding an ID that
 * is already present keeps the existing line and drops the new one. Remove returns null when
 * nothing was stored.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;

namespace VoIPProviderPlugin
{
    [Export(typeof(VoIPProviderContainer))]
    class VoIPProviderContainer
    {
        private readonly ConcurrentDictionary<string, VoipProviderOutsideLine> collection;

        public VoIPProviderContainer()
        {
            collection = new ConcurrentDictionary<string, VoipProviderOutsideLine>();
        }

        public void Add(VoipProviderOutsideLine line)
        {
            collection.TryAdd(line.LineId, line);
        }

        public VoipProviderOutsideLine Get(string id)
        {
            VoipProviderOutsideLine result;
            // A missing id leaves result null instead of throwing; a null id makes the dictionary
            // throw.
            collection.TryGetValue(id, out result);
            return result;
        }

        public VoipProviderOutsideLine Remove(string id)
        {
            VoipProviderOutsideLine line;
            collection.TryRemove(id, out line);
            return line;
        }
    }
}
