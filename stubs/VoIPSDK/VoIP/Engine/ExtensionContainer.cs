// Stand-in for the maker's SIP/media engine (VoIPSDK): the in-memory extension container (extensions by ID,
// with added/removed events).
using System;
using System.Collections.Generic;
using System.Linq;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;

namespace Ozeki.VoIP.Engine
{
    internal class ExtensionContainer : IExtensionContainer
    {
        readonly Dictionary<string, IExtensionBase> extensions = new Dictionary<string, IExtensionBase>();

        public event EventHandler<VoIPEventArgs<IExtensionBase>> ExtensionAdded;
        public event EventHandler<VoIPEventArgs<IExtensionBase>> ExtensionRemoved;

        public bool Contains(ISIPExtension extension)
        {
            IExtensionBase found;
            lock (extensions) return extension != null && extension.ExtensionID != null && extensions.TryGetValue(extension.ExtensionID, out found) && found is ISIPExtension;
        }

        public List<IExtensionBase> GetExtensions() { lock (extensions) return extensions.Values.ToList(); }

        public IExtensionBase GetExtension(string userName)
        {
            IExtensionBase found;
            lock (extensions) return userName != null && extensions.TryGetValue(userName, out found) ? found : null;
        }

        /// <summary>False when the ID is empty or already taken.</summary>
        public bool TryAddExtension(IExtensionBase extension)
        {
            if (extension == null || string.IsNullOrEmpty(extension.ExtensionID)) return false;
            lock (extensions)
            {
                if (extensions.ContainsKey(extension.ExtensionID)) return false;
                extensions.Add(extension.ExtensionID, extension);
            }
            Raise(ExtensionAdded, extension);
            return true;
        }

        public bool TryRemoveExtension(IExtensionBase extension)
        {
            if (extension == null || extension.ExtensionID == null) return false;
            IExtensionBase found;
            lock (extensions)
            {
                if (!extensions.TryGetValue(extension.ExtensionID, out found)) return false;
                extensions.Remove(extension.ExtensionID);
            }
            Raise(ExtensionRemoved, found);
            return true;
        }

        public bool TryRemoveSIPExtension(ISIPExtension extension)
        {
            return Contains(extension) && TryRemoveExtension(extension);
        }

        public void Clear()
        {
            List<IExtensionBase> removed;
            lock (extensions) { removed = extensions.Values.ToList(); extensions.Clear(); }
            foreach (var e in removed) Raise(ExtensionRemoved, e);
        }

        void Raise(EventHandler<VoIPEventArgs<IExtensionBase>> handler, IExtensionBase extension)
        {
            if (handler != null) handler(this, new VoIPEventArgs<IExtensionBase>(extension));
        }
    }
}
