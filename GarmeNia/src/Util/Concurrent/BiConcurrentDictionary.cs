/*
 * Keeps a one-to-one pairing between two key types as a forward and a reverse dictionary, which
 * every member reads or changes under one shared lock. An add is refused if either key is already
 * present, so each key1 maps to exactly one key2 and back. Removing by either side deletes both
 * entries.
 */
using System.Collections.Generic;

namespace GarmeNia.Util.Concurrent {
	public class BiConcurrentDictionary<TKey1, TKey2> {

		private Dictionary<TKey1, TKey2> key1Dict;
		private Dictionary<TKey2, TKey1> key2Dict;
		private object sync;

		public BiConcurrentDictionary() {
			key1Dict = new Dictionary<TKey1, TKey2>();
			key2Dict = new Dictionary<TKey2, TKey1>();
			sync = new object();
		}

		public IEnumerable<TKey1> Keys1 {
			get {
				lock (sync) {
					// Returns a copy, so callers can enumerate it after the lock is released
					// without seeing later changes.
					return new List<TKey1>(key1Dict.Keys);
				}
			}
		}

		public IEnumerable<TKey2> Keys2 {
			get {
				lock (sync) {
					return new List<TKey2>(key2Dict.Keys);
				}
			}
		}

		public void Clear() {
			lock (sync) {
				key1Dict.Clear();
				key2Dict.Clear();
			}
		}

		public bool ContainsKey1(TKey1 key1) {
			lock (sync) {
				return key1Dict.ContainsKey(key1);
			}
		}

		public bool ContainsKey2(TKey2 key2) {
			lock (sync) {
				return key2Dict.ContainsKey(key2);
			}
		}

		public bool TryAdd(TKey1 key1, TKey2 key2) {
			lock (sync) {
				// Both sides are checked before anything is added, so the maps stay mirror images
				// and no key is left without its reverse entry.
				if (key1Dict.ContainsKey(key1)) return false;
				if (key2Dict.ContainsKey(key2)) return false;

				key1Dict.Add(key1, key2);
				key2Dict.Add(key2, key1);
				return true;
			}
		}

		public bool TryRemove(TKey1 key1) {
			lock (sync) {
				if (key1Dict.ContainsKey(key1)) {
					TKey2 key2 = key1Dict[key1];
					key1Dict.Remove(key1);
					key2Dict.Remove(key2);
					return true;
				}
				else {
					return false;
				}
			}
		}

		public bool TryRemove(TKey2 key2) {
			lock (sync) {
				if (key2Dict.ContainsKey(key2)) {
					TKey1 key1 = key2Dict[key2];
					key1Dict.Remove(key1);
					key2Dict.Remove(key2);
					return true;
				}
				else {
					return false;
				}
			}
		}

		public bool TryRemove(TKey1 key1, out TKey2 key2) {
			lock (sync) {
				if (TryGet(key1, out key2)) {
					// C# locks are reentrant, so the nested TryGet and TryRemove calls take the
					// same lock again on this thread. Holding it across both calls keeps the
					// lookup and the removal atomic.
					return TryRemove(key1);
				}
				return false;
			}
		}

		public bool TryRemove(TKey2 key2, out TKey1 key1) {
			lock (sync) {
				if (TryGet(key2, out key1)) {
					return TryRemove(key2);
				}
				return false;
			}
		}

		public bool TryGet(TKey1 key1, out TKey2 key2) {
			lock (sync) {
				return key1Dict.TryGetValue(key1, out key2);
			}
		}

		public bool TryGet(TKey2 key2, out TKey1 key1) {
			lock (sync) {
				return key2Dict.TryGetValue(key2, out key1);
			}
		}
	}
}
