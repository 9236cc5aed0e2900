/*
 * Keeps one process-wide IServiceResolver and forwards every lookup and Compose call to it. A
 * resolver is installed once through SetServiceResolver and can be cleared with
 * ResetServiceResolver. Each forwarding method first calls Init to make sure the shared lock
 * object exists, then reads the resolver and calls it while holding that lock. When no resolver is
 * set, the lookups return null instead of throwing.
 */
using System.Collections.Generic;
namespace GarmeNia.ServiceLocator
{
    public static class ServiceLocator
    {
        /// <summary>
        /// Null until SetServiceResolver runs and again after ResetServiceResolver; every
        /// forwarding method reads it only inside the lock.
        /// </summary>
        private static IServiceResolver serviceResolver;
        /// <summary>
        /// Created lazily by Init, so calling Init before locking on it is required in each method
        /// that takes the lock.
        /// </summary>
        private static object sync;
        /// <summary>
        /// Stays 0 until the first Init call and is 1 from then on.
        /// </summary>
        private static int initialized;

        private static void Init()
        {
            // Whichever caller gets there first publishes sync; every caller sees it set before
            // taking the lock.
            if (System.Threading.Interlocked.Exchange(ref initialized, 1) != 0 && sync != null)
            {
                return;
            }
            // The store happens only while sync is still null, so callers racing through Init all
            // end up locking the same object.
            System.Threading.Interlocked.CompareExchange(ref sync, new object(), null);
        }

        /// <summary>
        /// The resolver can be set only once; calling again throws until ResetServiceResolver
        /// clears it.
        /// </summary>
        public static void SetServiceResolver(IServiceResolver resolver)
        {
            Init();
            lock (sync)
            {
                // The check and the assignment both happen under the lock, so of two concurrent
                // callers only one installs its resolver and the other throws.
                if (ServiceLocator.serviceResolver != null)
                {
                    throw new System.InvalidOperationException();
                }
                ServiceLocator.serviceResolver = resolver;
            }
        }

        /// <summary>
        /// Clears the resolver without taking the lock, so tests can set a new one.
        /// </summary>
        public static void ResetServiceResolver()
        {
            // Afterwards the lookups return their null results again until a new resolver is set.
            ServiceLocator.serviceResolver = null;
        }
        public static T GetService<T>() where T : class
        {
            Init();
            lock (sync)
            {
                if (ServiceLocator.serviceResolver != null)
                {
                    // The resolver call runs inside the lock, so lookups from different threads
                    // reach the resolver one at a time.
                    return ServiceLocator.serviceResolver.GetService<T>();
                }
                // Without a resolver every lookup returns null instead of throwing, and Compose
                // does nothing.
                return default(T);
            }
        }
        public static System.Lazy<T> GetLazyService<T>() where T : class
        {
            Init();
            lock (sync)
            {
                if (ServiceLocator.serviceResolver != null)
                {
                    return ServiceLocator.serviceResolver.GetLazyService<T>();
                }
                // Returns null rather than a Lazy, so callers must check for null before reading
                // Value.
                return null;
            }
        }
        public static IEnumerable<T> GetServices<T>() where T : class
        {
            Init();
            lock (sync)
            {
                if (ServiceLocator.serviceResolver != null)
                {
                    return ServiceLocator.serviceResolver.GetServices<T>();
                }
                return null;
            }
        }

        public static IEnumerable<System.Lazy<T>> GetLazyServices<T>() where T : class
        {
            Init();
            lock (sync)
            {
                if (ServiceLocator.serviceResolver != null)
                {
                    return ServiceLocator.serviceResolver.GetLazyServices<T>();
                }
                return null;
            }
        }

        public static IEnumerable<System.Lazy<T, TMetadata>> GetLazyServices<T, TMetadata>() where T : class where TMetadata : class
        {
            Init();
            lock (sync)
            {
                if (ServiceLocator.serviceResolver != null)
                {
                    return ServiceLocator.serviceResolver.GetLazyServices<T, TMetadata>();
                }
                return null;
            }
        }

        public static void Compose(object composable)
        {
            Init();
            lock (sync)
            {
                if (ServiceLocator.serviceResolver != null)
                {
                    // The object is handed to the resolver under the same lock as the lookups.
                    ServiceLocator.serviceResolver.Compose(composable);
                }
            }
        }
    }
}
