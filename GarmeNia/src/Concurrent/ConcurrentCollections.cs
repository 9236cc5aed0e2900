/*
 * Thread-safe collection helpers: a ConcurrentDictionary subclass with a TryRemove that needs no
 * out value, a hash set built on that dictionary, a list guarded by one lock, and an enumerator
 * that holds a Monitor lock for its whole lifetime. The set stores each item as both key and value
 * and leaves all synchronization to the dictionary. The list takes its private lock for every
 * operation and hands out enumerators over a copy, so iteration never holds the lock.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace GarmeNia.Concurrent
{
    public class ConcurrentDictionaryEx<TKey, TValue> : ConcurrentDictionary<TKey, TValue>
    {
        /// <summary>
        /// Removes the key and discards the removed value; returns false when the key was absent.
        /// </summary>
        public bool TryRemove(TKey key)
        {
            TValue removedValue;
            return TryRemove(key, out removedValue);
        }
    }
    /// <summary>
    /// Enters the Monitor on sync at construction and exits it only in Dispose, so the lock is held
    /// across the whole enumeration. Dispose must run on the thread that created the enumerator,
    /// because Monitor.Exit requires the owning thread; a foreach loop releases the lock when it
    /// ends.
    /// </summary>
    internal class ConcurrentEnumerator<T> : IEnumerator<T>
    {
        IEnumerator<T> enumerator;
        object sync;

        public ConcurrentEnumerator(IEnumerator<T> enumerator, object sync)
        {
            this.sync = sync;
            Monitor.Enter(this.sync);
            this.enumerator = enumerator;
        }

        public T Current
        {
            get { return enumerator.Current; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }

        public void Dispose()
        {
            Monitor.Exit(sync);
        }

        public bool MoveNext()
        {
            return enumerator.MoveNext();
        }

        public void Reset()
        {
            enumerator.Reset();
        }
    }

    public class ConcurrentHashSet<T> : IEnumerable<T>
    {
        ConcurrentDictionaryEx<T, T> dictionary;

        public ConcurrentHashSet()
        {
            this.dictionary = new ConcurrentDictionaryEx<T, T>();
        }

        public bool TryAdd(T item)
        {

            // The item is both key and value, so adding a duplicate returns false and leaves the
            // set unchanged.
            return dictionary.TryAdd(item, item);
        }

        public bool TryRemove(T item)
        {

            return dictionary.TryRemove(item);
        }

        public void Clear()
        {

            dictionary.Clear();
        }

        public int Count
        {
            // Keys returns a snapshot collection, so the count reflects only the moment of the
            // call.
            get { return dictionary.Keys.Count; }
        }
        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates the Keys snapshot, so adds and removals made during enumeration neither
            // appear nor throw.
            return dictionary.Keys.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

    }

    public class ConcurrentList<T> : IEnumerable<T>
    {
        List<T> innerList;
        object sync;

        public ConcurrentList()
        {
            this.sync = new object();
            this.innerList = new List<T>();
        }

        public int Count
        {
            get
            {
                lock (sync)
                {
                    return innerList.Count;
                }
            }
        }

        public void Add(T item)
        {
            lock (sync)
            {
                innerList.Add(item);
            }
        }

        public void Clear()
        {
            lock (sync)
            {
                innerList.Clear();
            }
        }

        public bool Contains(T item)
        {
            lock (sync)
            {
                return innerList.Contains(item);
            }
        }

        public T GetItem(int index)
        {
            lock (sync)
            {
                // An index at or past the end returns default(T) instead of throwing; for example,
                // index 3 on a three-item list of a reference type gives null.
                if (index < innerList.Count)
                {
                    return innerList[index];
                }
                else
                {
                    return default(T);
                }

            }
        }

        public bool TryRemove(T item)
        {
            lock (sync)
            {
                return innerList.Remove(item);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (sync)
            {
                // Copies the list under the lock and enumerates the copy, so callers iterate
                // without holding the lock and a concurrent Add or Clear cannot invalidate the
                // loop.
                return new List<T>(innerList).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
