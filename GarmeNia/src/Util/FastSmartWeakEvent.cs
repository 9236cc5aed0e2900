using System;
using System.Collections.Generic;
using System.Reflection;

namespace GarmeNia.Util
{
    /// <summary>
    /// An event whose handlers do not keep their targets alive: each handler is held as a weak
    /// reference to its target plus its method, and handlers whose target was collected are
    /// dropped on the next Raise. T is the delegate type (for example EventHandler&lt;TArgs&gt;).
    /// </summary>
    public class FastSmartWeakEvent<T> where T : class
    {
        private readonly List<KeyValuePair<WeakReference, MethodInfo>> handlers = new List<KeyValuePair<WeakReference, MethodInfo>>();

        public void Add(T handler)
        {
            var d = handler as Delegate;
            if (d == null) return;
            lock (handlers)
                foreach (var h in d.GetInvocationList())
                    handlers.Add(new KeyValuePair<WeakReference, MethodInfo>(h.Target == null ? null : new WeakReference(h.Target), h.Method));
        }

        public void Remove(T handler)
        {
            var d = handler as Delegate;
            if (d == null) return;
            lock (handlers)
                foreach (var h in d.GetInvocationList())
                    handlers.RemoveAll(p => p.Value == h.Method && (p.Key == null ? h.Target == null : p.Key.Target == h.Target));
        }

        public void Raise(object sender, EventArgs e)
        {
            var live = new List<KeyValuePair<object, MethodInfo>>();
            lock (handlers)
            {
                handlers.RemoveAll(p => p.Key != null && !p.Key.IsAlive);
                foreach (var p in handlers)
                {
                    var target = p.Key == null ? null : p.Key.Target;
                    if (p.Key == null || target != null)
                        live.Add(new KeyValuePair<object, MethodInfo>(target, p.Value));
                }
            }
            foreach (var p in live)
                p.Value.Invoke(p.Key, new object[] { sender, e });
        }
    }
}
