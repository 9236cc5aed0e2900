/*
 * Hooks into the core service lifecycle to build one outside line per enabled provider
 * configuration and keep those lines in step with the configuration store. Start builds lines for
 * every stored configuration, then subscribes to add, remove and modify notifications; Stop
 * unsubscribes before closing the lines. Each line is built from its config as a SIP account and
 * phone line configuration, kept in the provider container and registered with the extension
 * factory. It is added to the extension container only once its registration succeeds. A
 * modification either rebuilds the line or updates it in place, depending on which settings
 * changed.
 */
using System;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using System.ComponentModel.Composition;
using log4net;
using VoIPProviderPlugin;
using System.Collections.Generic;
using GarmeNia;
using VoIPProviderPlugin.Config;
using VoIPProviderPlugin.GUI;
using VoIPProviderPlugin.Log;
using GarmeNia.Settings;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Extensions;

namespace VoIPProviderPlugin
{
	[Export(typeof(ICoreService))]
	public class VoIPProviderService : ICoreService
	{
		IExtensionContainer extensionContainer;
		ILog logger;
		IVoIPProviderConfigStore providerConfigStore;
		IExtensionFactory extensionFactory;
		VoIPProviderContainer voipProviderContainer;

		/// <summary>
		/// Dependencies are resolved from the service locator once, at construction, so they must
		/// already be registered when this export is created.
		/// </summary>
		public VoIPProviderService()
		{
			this.logger = LogManager.GetLogger("VoIPProviderPlugin.VoIPProviderService");
			LogMessageSource.RegisterLogCodes();
            logger.LogWithCode(LogCodes.InfoServiceIntializing);
			this.extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
			this.providerConfigStore = ServiceLocator.GetService<IVoIPProviderConfigStore>();
			this.extensionFactory = ServiceLocator.GetService<IExtensionFactory>();
			this.voipProviderContainer = ServiceLocator.GetService<VoIPProviderContainer>();
            logger.LogWithCode(LogCodes.InfoServiceIntialized);
		}

		#region ICoreService
		public void Start()
		{
            logger.LogWithCode(LogCodes.InfoServiceStarting);

			InitializeVoIPProviders();

			// The handlers attach after the initial pass, so the lines created at startup come
			// only from GetAll.
			providerConfigStore.CollectionItemAdded += providerConfigStore_VoIPProviderConfigAdded;
			providerConfigStore.CollectionItemRemoved += providerConfigStore_VoIpProviderConfigRemoved;
			providerConfigStore.CollectionItemModified += providerConfigStore_CollectionItemModified;

            logger.LogWithCode(LogCodes.InfoServiceStarted);
		}

		public void Stop()
		{
            logger.LogWithCode(LogCodes.InfoServiceStopping);

			providerConfigStore.CollectionItemAdded -= providerConfigStore_VoIPProviderConfigAdded;
			providerConfigStore.CollectionItemRemoved -= providerConfigStore_VoIpProviderConfigRemoved;
			providerConfigStore.CollectionItemModified -= providerConfigStore_CollectionItemModified;
			
			CloseVoIPProviders();

            logger.LogWithCode(LogCodes.InfoServiceStopped);
		}
		#endregion

		void InitializeVoIPProviders()
		{
			foreach (var config in providerConfigStore.GetAll())
			{
				AddVoIPProvider(config);
			}
		}

		void providerConfigStore_VoIpProviderConfigRemoved(object sender, VoIPProviderConfig voIpProviderConfig)
		{
			CloseVoIPProvider(voIpProviderConfig);
            logger.LogWithCode(LogCodes.InfoRemovedProvider,voIpProviderConfig.ID);
		}

		void providerConfigStore_VoIPProviderConfigAdded(object sender, VoIPProviderConfig e)
		{
			bool wasAdded = AddVoIPProvider(e);

			if (wasAdded)
			{
                logger.LogWithCode(LogCodes.InfoAddProviderWithRemoteAccount, e.ID, e.Username, e.Domain);
			}
		}

		void providerConfigStore_CollectionItemModified(object sender, ConfigurationChangedEventArgs<VoIPProviderConfig> e)
		{
			try
			{
				// If any connection or account setting differs, the line is closed and rebuilt
				// from the new config; otherwise the live line takes the new settings through
				// Modify.
				bool shouldRestart = NeedRestart(e.OldConfig, e.NewConfig);
				if (shouldRestart)
				{
					//Re-create extension exactly same way as if it were created at startup.
					CloseVoIPProvider(e.OldConfig);
					bool wasAdded = AddVoIPProvider(e.NewConfig);
					if (wasAdded)
					{
                        logger.LogWithCode(LogCodes.InfoModifyProvider, e.NewConfig.ID);
					}
				}
				else
				{
					//Just updated live extension, without destroying it
					var voipProvider = voipProviderContainer.Get(e.NewConfig.ID);
					// No line exists for a provider that stays disabled, so an in-place update for
					// it finds nothing and returns.
					if (voipProvider == null)
					{
						return;
					}
					voipProvider.Modify(e.NewConfig);

				}
			}
			catch(Exception ex)
			{
                logger.LogWithCode(LogCodes.ErrorWhileModifyingExtension,ex.Message);
			}
		}

		/// <summary>
		/// Returns false without creating anything for a disabled config; otherwise it creates,
		/// stores and registers a line and returns true.
		/// </summary>
		bool AddVoIPProvider(VoIPProviderConfig config)
		{
			if (!config.Enabled)
			{
                logger.LogWithCode(LogCodes.InfoProviderDisabled, config.ID);
				return false;
			}

            // The remote port goes with the address the line talks to (its proxy, if it has one) when that address holds none.
            string domain = config.Domain, proxy = config.ProxyAddr;
            if (string.IsNullOrEmpty(proxy))
                domain = WithPort(domain, config.RemotePort);
            else
                proxy = WithPort(proxy, config.RemotePort);
            SIPAccount sipAccount = new SIPAccount(config.RegisterWithDomain, config.Username, config.Username, config.AuthName, config.Password, domain, proxy);
			PhoneLineConfiguration phoneLineConfiguration = new PhoneLineConfiguration(sipAccount);
			phoneLineConfiguration.LocalPort = config.LocalPort;
		    phoneLineConfiguration.ExpirationTime = config.ExpirationTime;

			// An IPAddress value that matches no case leaves NatConfig as the phone line
			// configuration created it.
			switch (config.IPAddress)
			{
				case VoIPProviderConfig.IPAddressDiscoverMethod.Local:
					phoneLineConfiguration.NatConfig = new NatConfiguration(NatTraversalMethod.No_Nat);
					break;
				case VoIPProviderConfig.IPAddressDiscoverMethod.Manual:
					phoneLineConfiguration.NatConfig = new NatConfiguration()
					{
						StaticPublicAddress = config.ManualIP,
						AutoDetect = false,
					};
					break;
				case VoIPProviderConfig.IPAddressDiscoverMethod.STUNDiscoverServer:
					phoneLineConfiguration.NatConfig = new NatConfiguration(NatTraversalMethod.Stun)
					{
						AutoDetect = true,
					};
					break;
			}



			ISIPClientExtension sipClient = extensionFactory.CreateSIPClientExtension(config.Username, phoneLineConfiguration);
			VoipProviderOutsideLine extension = new VoipProviderOutsideLine(config, sipClient);
			// The handler is attached before the line is stored and registered with the factory,
			// so no registration state change raised after that is missed.
			extension.RegistrationStateChanged += voipProviderOutsideLine_RegistrationStateChanged;
			voipProviderContainer.Add(extension);
			extensionFactory.RegisterSIPClientExtension(extension);

			return true;
		}

		/// <summary>
		/// An address without a port is reached at the SIP default 5060, so that port is not added.
		/// </summary>
		static string WithPort(string address, int port)
		{
			// Example: with no proxy, a domain written as host and RemotePort 5080 becomes
			// host:5080, while host:5070, or any address with port 5060, comes back unchanged.
			return string.IsNullOrEmpty(address) || address.Contains(":") || port == 5060 ? address : address + ":" + port;
		}

		void voipProviderOutsideLine_RegistrationStateChanged(object sender, RegistrationStateChangedArgs e)
		{
			VoipProviderOutsideLine line = sender as VoipProviderOutsideLine;
			if (line == null)
			{
				return;
			}

			// Each registered notification calls TryAddExtension again; an error state does not
			// remove the line here.
			if (RegStateEx.IsRegistered(e.State))
			{
				extensionContainer.TryAddExtension(line);
			}
		}

		void CloseVoIPProviders()
		{
			// Lines are looked up by the IDs of the configurations currently in the store.
			foreach (var config in providerConfigStore.GetAll())
			{
				CloseVoIPProvider(config);
			}
		}

		void CloseVoIPProvider(VoIPProviderConfig config)
		{
			try
			{
				// Removing the line from the provider container first means a second close for the
				// same ID returns here and does nothing.
				var line = voipProviderContainer.Remove(config.ID);

				if (line == null)
				{
					return;
				}

                extensionContainer.TryRemoveExtension(line);
				line.Closing = true;

				//Prevent SIP extension reuse. It solves the unregaistration problem.
				extensionFactory.UnregisterSIPClientExtension(line);
                extensionContainer.TryRemoveExtension(line);
				// Detaching before Close keeps a state change raised during shutdown from
				// re-adding the line to the extension container.
				line.RegistrationStateChanged -= voipProviderOutsideLine_RegistrationStateChanged;
				
				line.Close();
			}
			catch (Exception ex)
			{
                logger.LogWithCode(LogCodes.ErrorWhileRemovingExtension, ex.Message);
			}
		}

		/// <summary>
		/// Compares the connection, account, NAT and expiry fields by value, and any difference
		/// forces a rebuild. Fields not listed here, such as the inbound and outbound parameter
		/// mappings, are applied in place through Modify.
		/// </summary>
		bool NeedRestart(VoIPProviderConfig oldConfig, VoIPProviderConfig newConfig)
		{
			if (oldConfig.AuthName != newConfig.AuthName)
			{
				return true;
			}

			if (oldConfig.Domain != newConfig.Domain)
			{
				return true;
			}

			if (oldConfig.Enabled != newConfig.Enabled)
			{
				return true;
			}

			if (oldConfig.LocalPort != newConfig.LocalPort)
			{
				return true;
			}

			if (oldConfig.ManualIP != newConfig.ManualIP)
			{
				return true;
			}

			if (oldConfig.IPAddress != newConfig.IPAddress)
			{
				return true;
			}

			if (oldConfig.Password != newConfig.Password)
			{
				return true;
			}

			if (oldConfig.ProxyAddr != newConfig.ProxyAddr)
			{
				return true;
			}

			if (oldConfig.RegisterWithDomain != newConfig.RegisterWithDomain)
			{
				return true;
			}

			if (oldConfig.RemotePort != newConfig.RemotePort)
			{
				return true;
			}

			if (oldConfig.STUNServer != newConfig.STUNServer)
			{
				return true;
			}

			if (oldConfig.Username != newConfig.Username)
			{
				return true;
			}
		    if (oldConfig.ExpirationTime != newConfig.ExpirationTime)
		    {
		        return true;
		    }

		    return false;
		}
	}
}
