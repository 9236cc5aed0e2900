/*
 * Provides a thread-safe set by storing each item as both key and value in a ConcurrentDictionary
 * subclass, whose extra TryRemove overload drops the removed value so callers only learn whether
 * the key was present. The set's add, remove and clear calls forward straight to that dictionary.
 */
using System.Collections.Concurrent;
using System.Collections;
using System.Collections.Generic;

namespace BrireRex.SmsProtocols.Smpp.Network
{
    public class ConcurrentDictionaryEx<TKey, TValue>  : ConcurrentDictionary<TKey, TValue>
    {
        public bool TryRemove(TKey key)
        {
            TValue tempValue;
            return base.TryRemove(key, out tempValue);    
        }
    }

    public class ConcurrentHashSet<T> : IEnumerable<T>
    {
        private ConcurrentDictionaryEx<T, T> dictionary;

        public ConcurrentHashSet()
        {
            this.dictionary = new ConcurrentDictionaryEx<T, T>();
        }

        public bool TryAdd(T item)
        {
            return this.dictionary.TryAdd(item, item);
        }

        public bool TryRemove(T item)
        {
            return this.dictionary.TryRemove(item);
        }

        public void Clear()
        {
            this.dictionary.Clear();
        }

        public int Count
        {
            get
            {
                // Keys builds a snapshot collection of the keys, so this count costs a copy and
                // may be stale once returned.
                return this.dictionary.Keys.Count;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.dictionary.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
