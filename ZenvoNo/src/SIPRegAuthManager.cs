using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex;
using VeltaBex.Config.SIP;

namespace ZenvoNo
{
    /// <summary>
    /// Answers REGISTER authentication across the registered providers: first the SIP extensions
    /// in "ExtensionSettings" (ConfigStoreRegAuthProvider), then those plugins add.
    /// </summary>
    [Export(typeof(ISIPRegAuthManager))]
    internal class SIPRegAuthManager : ISIPRegAuthManager
    {
        private readonly object sync = new object();
        private readonly List<IRegAuthProvider> providers;

        public SIPRegAuthManager()
        {
            providers = new List<IRegAuthProvider> { new ConfigStoreRegAuthProvider() };
        }

        private List<IRegAuthProvider> Providers
        {
            get { lock (sync) return providers.ToList(); }
        }

        public void AddRegAuthProvider(IRegAuthProvider regProvider)
        {
            lock (sync)
            {
                if (!providers.Contains(regProvider))
                    providers.Add(regProvider);
            }
        }

        public void RemoveRegAuthProvider(IRegAuthProvider regProvider)
        {
            lock (sync)
                providers.Remove(regProvider);
        }

        public ISIPExtensionInfo GetSIPExtensionInfo(string username)
        {
            return Providers.Select(provider => provider.GetSIPExtensionInfo(username)).FirstOrDefault(info => info != null);
        }

        public bool IsExtensionConfigured(string username)
        {
            return Providers.Any(provider => provider.IsExtensionConfigured(username));
        }

        public List<string> GetConfiguredExtensions()
        {
            return Providers.SelectMany(provider => provider.GetConfiguredExtensions()).Distinct().ToList();
        }

        public void RegAuthenticationAccepted(ISIPExtension extension, ISIPExtensionInfo extCfg)
        {
            foreach (IRegAuthProvider provider in Providers)
                provider.RegAuthenticationAccepted(extension, extCfg);
        }
    }
}
