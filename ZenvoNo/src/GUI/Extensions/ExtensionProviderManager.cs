/*
 * Acts as one entry point over all extension providers, which the constructor fetches lazily from
 * the service locator. Each operation walks the providers in enumeration order. Lookups stop at
 * the first provider that owns the type or id. Listing, info gathering and deletion visit every
 * provider and merge what they return. A provider is created the first time its Value is read, so
 * a lookup that returns early never creates the providers after its match. Add and remove
 * notifications go out through two events, raised only by OnExtensionAdded and OnExtensionRemoved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNia.ServiceLocator;
using VeltaBex.GUI.Extension;
using log4net;
using Ozeki.VoIP;
using System.ComponentModel.Composition;
using VeltaBex;

namespace ZenvoNo.GUI.Extensions
{
    [Export(typeof(IExtensionProviderManager))]
    class ExtensionProviderManager : IExtensionProviderManager
    {
        /// <summary>
        /// Each Lazy creates its provider the first time its Value is read.
        /// </summary>
        private IEnumerable<System.Lazy<IExtensionProvider>> extensionProviders;
        ILog logger;

        public ExtensionProviderManager()
        {
            this.extensionProviders = ServiceLocator.GetLazyServices<IExtensionProvider>();
            logger = LogManager.GetLogger("ZenvoNo.GUI.Extensions.ExtensionProviderManager");
        }

        public event EventHandler<VoIPEventArgs<string>> ExtensionRemoved;

        public event EventHandler<VoIPEventArgs<string>> ExtensionAdded;

        /// <summary>
        /// The type name is matched case-insensitively, so "SIP" and "sip" find the same provider,
        /// and the first match wins. A provider that throws is logged and skipped, and the search
        /// goes on. Null comes back when nothing matches or when every matching provider failed.
        /// </summary>
        public List<object> GetAllConfig(string extensionType)
        {
            string extensionTypeLower = extensionType.ToLowerInvariant();

            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                try
                {
                    if (provider.Value.TypeName.ToLowerInvariant() == extensionTypeLower)
                        return provider.Value.GetAllExtensionConfig();
                }
                catch (Exception ex)
                {
                    logger.ErrorFormat("Error occured while retrieving extension configurations of type '{0}': {1}", extensionType, ex.Message);
                }
            }

            return null;
        }


        /// <summary>
        /// Returns the first non-null config, so if two providers know the same id the earlier one
        /// wins. Exceptions from providers are not caught here.
        /// </summary>
        public object GetConfig(string id)
        {
            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                object config = provider.Value.GetConfig(id);
                if (config != null)
                    return config;
            }

            return null;
        }

        /// <summary>
        /// Stops at the first provider that reports a removal, so later providers are not asked.
        /// ExtensionRemoved is not raised.
        /// </summary>
        public bool RemoveConfig(string extensionId)
        {
            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                bool configRemoved = provider.Value.RemoveConfig(extensionId);
                if (configRemoved)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike GetAllConfig, the type-name test here and in ModifyConfig and AddConfig is exact,
        /// so "sip" will not find a provider named "SIP".
        /// </summary>
        public Type GetConfigType(string extTypeName)
        {
            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                if (provider.Value.TypeName == extTypeName)
                    return provider.Value.GetConfigType();
            }

            return null;
        }

        /// <summary>
        /// Reading TypeName creates every provider. The list keeps provider order and repeats a
        /// name if two providers share it.
        /// </summary>
        public List<string> GetExtensionTypes()
        {
            List<string> extensionTypes = new List<string>();
            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                extensionTypes.Add(provider.Value.TypeName);
            }

            return extensionTypes;
        }

        /// <summary>
        /// Returns false both when no provider has the type and when the matching provider rejects
        /// the change.
        /// </summary>
        public bool ModifyConfig(object configObj, string extTypeName)
        {
            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                if (provider.Value.TypeName == extTypeName)
                    return provider.Value.ModifyConfig(configObj);
            }

            return false;
        }

        /// <summary>
        /// AddConfig itself does not raise ExtensionAdded.
        /// </summary>
        public bool AddConfig(object configObj, string extTypeName)
        {
            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                if (provider.Value.TypeName == extTypeName)
                    return provider.Value.AddConfig(configObj);
            }

            return false;
        }


        /// <summary>
        /// The owner is the first provider whose GetConfig returns non-null, the same test
        /// GetConfig(string) uses.
        /// </summary>
        public VeltaBex.GUI.ActionUrl GetExtensionDetailsUrl(string extensionId)
        {
            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                if (provider.Value.GetConfig(extensionId) != null)
                    return provider.Value.GetExtensionDetailsUrl(extensionId);
            }

            return null;
        }

        public void OnExtensionRemoved(string id)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if a handler is removed on another thread in between.
            var handler = ExtensionRemoved;
            if (handler != null)
                handler(this, new VoIPEventArgs<string>(id));
        }

        public void OnExtensionAdded(string id)
        {
            var handler = ExtensionAdded;
            if (handler != null)
                handler(this, new VoIPEventArgs<string>(id));
        }

        /// <summary>
        /// Every provider receives the whole id array, whether or not it owns those ids, and a
        /// provider that throws is logged while the rest still run. ExtensionRemoved then fires
        /// once per id whatever the providers did. For example, ids {"100","101"} with three
        /// providers give three DeleteExtensions calls and two events.
        /// </summary>
        public void DeleteExtensions(string[] ids, bool isRemoveRules)
        {
            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                try
                {
                    provider.Value.DeleteExtensions(ids, isRemoveRules);
                }
                catch (Exception ex)
                {
                    logger.ErrorFormat("Error occured while removing extensions ({1}) from the system: {0}", ex.Message, ids != null ? String.Join(",", ids) : string.Empty);
                }
            }

            // A null array has still been passed to every provider above; only the events are
            // skipped.
            if (ids == null)
                return;

            foreach (var id in ids)
                OnExtensionRemoved(id);
        }

        /// <summary>
        /// Delegates to the string overload, which finds the owner by config lookup rather than by
        /// type name.
        /// </summary>
        public string GetLoggerName(Ozeki.VoIP.IExtensionBase extension)
        {
            return GetLoggerName(extension.ExtensionID);
        }

        /// <summary>
        /// Concatenates every provider's infos in provider order. A provider that throws adds
        /// nothing but does not stop the others.
        /// </summary>
        public List<ExtensionInfo> GetExtensionInfos()
        {
            List<ExtensionInfo> result = new List<ExtensionInfo>();

            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                try
                {
                    result.AddRange(provider.Value.GetExtensionInfos());
                }
                catch (Exception ex)
                {
                    logger.ErrorFormat("Error occured while retrieving extension informations: {0}", ex.Message);
                }
            }

            return result;
        }

        /// <summary>
        /// The try encloses the whole loop, so an exception from one provider ends the search and
        /// the answer is NotFound even if a later provider knows the id. A null or NotFound status
        /// passes the question on to the next provider.
        /// </summary>
        public ExtensionGUIStatus GetExtensionStatus(string id)
        {
            try
            {
                foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
                {
                    ExtensionGUIStatus status = provider.Value.GetExtensionStatus(id);
                    if (status != null && status.StatusType != ExtensionGUIStatusType.NotFound)
                        return status;
                }
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Error occured while retrieving the status of extension '{0}': {1}", id, ex.Message);
            }

            return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, "Not found");
        }

        /// <summary>
        /// Fetches each provider's full info list and scans it for an exact Id match. Exceptions
        /// are not caught.
        /// </summary>
        public ExtensionInfo GetExtensionInfo(string id)
        {
            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                var config = provider.Value.GetExtensionInfos().FirstOrDefault(item => item.Id == id);
                if (config != null)
                    return config;
            }

            return null;
        }

        public string GetLoggerName(string id)
        {
            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                var config = provider.Value.GetConfig(id);
                if (config != null)
                    return provider.Value.GetLoggerName(id);
            }

            return null;
        }

        /// <summary>
        /// Picks the provider whose TypeName exactly equals extension.Type. Returns null for a null
        /// extension or an unknown type.
        /// </summary>
        public string GetLoggerName(Ozeki.VoIP.PBX.Extensions.IExtension extension)
        {
            if (extension == null)
                return null;

            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                if (provider.Value.TypeName == extension.Type)
                    return provider.Value.GetLoggerName(extension.ExtensionID);
            }

            return null;
        }


        /// <summary>
        /// Matches on DisplayName, not TypeName. The first provider with that display name decides,
        /// and an unknown name counts as not an outside line.
        /// </summary>
        public bool IsOutsideLine(string displayName)
        {
            foreach (Lazy<IExtensionProvider> provider in this.extensionProviders)
            {
                if (provider.Value.DisplayName == displayName)
                    return provider.Value.ExtensionType == EltaTor.ExtensionType.OutsideLine;
            }

            return false;
        }
    }
}
