/*
 * Registers factory delegates keyed by type and hands out instances from them, keeping the first
 * instance for types registered as singletons. AddDependency must be called for a type before
 * Resolve or GetService can return it, and each type can be registered only once. GetService and
 * GetServices forward to Resolve and ResolveAll. The lazy and Compose members throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;

namespace GarmeNia.ServiceLocator
{
    /// <summary>
    /// A MEF export attribute whose constructor passes the contract type straight to
    /// ExportAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DefaultServiceExportAttribute : ExportAttribute
    {
        public DefaultServiceExportAttribute(Type contractType)
            : base(contractType)
        {
        }
    }



    public class MockServiceResolver : IServiceResolver
    {
        /// <summary>
        /// Maps each registered type to its factory and a flag that is true when the first created
        /// instance is to be reused.
        /// </summary>
        private Dictionary<Type,Tuple<Func<object>, bool>> dependencyCache = new Dictionary<Type, Tuple<Func<object>, bool>>();

        /// <summary>
        /// Holds the instance created for each singleton type. It is filled on first resolve and is
        /// not cleared.
        /// </summary>
        private Dictionary<Type, Object> objectCache = new Dictionary<Type, object>();

        public T Resolve<T>() where T : class
        {
            return (T)Resolve(typeof(T));
        }

        private Object Resolve(Type type)
        {
            if (!dependencyCache.ContainsKey(type))
            {
                throw new Exception("Dependency container does not contain this type: " + type);
            }

            Tuple<Func<Object>, bool> func = dependencyCache[type];

            // Singleton path: the factory runs once per type. Transient types fall through and get
            // a new object on each call.
            if (func.Item2)
            {
                if (objectCache.ContainsKey(type))
                {
                    return objectCache[type];
                }

                Object res = func.Item1.Invoke();
                objectCache[type] = res;
                return res;
            }

            return func.Item1.Invoke();
        }

        public void AddDependency<T>(Func<T> func, bool isSingleton = true) where T : class
        {
            if (dependencyCache.ContainsKey(typeof(T)))
            {
                throw new Exception(typeof(T) + "Dependency already configured");
            }

            // A Func<T> can be stored as Func<object> through delegate covariance, because T is
            // constrained to a reference type.
            dependencyCache.Add(typeof(T), new Tuple<Func<object>, bool>(func, isSingleton));
        }


        public IEnumerable<T> ResolveAll<T>() where T : class
        {
            List<Object> deps = new List<object>();

            // Every registered type is resolved here, so transient factories run and uncached
            // singletons are created and cached as a side effect.
            foreach (Type type in this.dependencyCache.Keys)
            {
                object service = Resolve(type);
                // An object returned for more than one registered type is listed once.
                if (!deps.Contains(service))
                {
                    deps.Add(service);
                }
            }

            Type baseType = typeof(T);

            // Filters by runtime type, so T may be any base class or interface of the objects and
            // need not be a registered key.
            return deps.Where(item => baseType.IsAssignableFrom(item.GetType())).Cast<T>();
        }

        public T GetService<T>() where T : class
        {
            return Resolve<T>();
        }

        public Lazy<T> GetLazyService<T>() where T : class
        {
            throw new NotSupportedException();
        }

        public IEnumerable<T> GetServices<T>() where T : class
        {
            return ResolveAll<T>();
        }

        public IEnumerable<Lazy<T>> GetLazyServices<T>() where T : class
        {
            throw new NotSupportedException();
        }

        public IEnumerable<Lazy<T, TMetadata>> GetLazyServices<T, TMetadata>() where T : class
        {
            throw new NotSupportedException();
        }

        public void Compose(object composable)
        {
            throw new NotSupportedException();
        }
    }
}
