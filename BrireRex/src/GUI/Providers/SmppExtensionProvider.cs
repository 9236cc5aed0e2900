/*
 * Supplies the GUI's extension providers for SMPP connections and SMS modems, both built on a
 * common base over one SMS config store. The base works out an extension's displayed status from
 * its stored config and from whether a driver for it sits in the extension container and reports
 * itself online. Each concrete provider returns fixed display texts, icons from Pictures, and
 * controller and logger names. Each also offers typed Get, Add, Modify, skeleton and list methods
 * that filter the shared store down to its own config type. The modem provider additionally
 * forwards autodetection requests to the SMS engine it resolves when constructed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using VeltaBex.GUI.Extension;
using VeltaBex.GUI.Abstract;
using GarmeNia.WCF;
using GarmeNia.Settings;
using GarmeNia;
using EltaTor;
using PridaRa.Config;
using EltaTor.Templates.Notifications;

namespace BrireRex.GUI.Providers
{
	abstract class SmsCommonExtensionProvider : BaseExtensionProvider<ISmsConfigStore, ConfigDriverBase>
	{
		/// <summary>
		/// The checks run in this order: a missing config gives NotFound; an enabled config that is
		/// not always held and is absent from the container gives Disconnected. An enabled config
		/// that is present gives Enabled when its driver is online, else Disconnected. Every other
		/// case, including disabled configs and enabled always-held ones that are absent, gives
		/// Disabled.
		/// </summary>
		public override ExtensionGUIStatus GetExtensionStatus(string id)
		{

			ConfigDriverBase config = this.configStore.Get(id);
			if (config == null)
			{
				return new ExtensionGUIStatus(ExtensionGUIStatusType.NotFound, this.StatusNotFound);
			}

			bool exists = this.extensionContainer.GetExtension(id) != null;

			if (config.Enabled && !config.AllwaysHoldInContainer && !exists)
				return new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected, this.StatusDisconnected);
			else if (config.Enabled)
			{
				if (exists)
				{
					BrireRex.Drivers.Common.IDriver driver = this.extensionContainer.GetExtension(id) as BrireRex.Drivers.Common.IDriver;
					// A container entry that is not an IDriver is shown as Disconnected.
					if (driver != null && driver.IsOnline())
						return new ExtensionGUIStatus(ExtensionGUIStatusType.Enabled, this.StatusEnabled);
					else
						return new ExtensionGUIStatus(ExtensionGUIStatusType.Disconnected, this.StatusDisconnected);

				}
			}

			return new ExtensionGUIStatus(ExtensionGUIStatusType.Disabled, this.StatusDisabled);


		}
	}

	/// <summary>
	/// The attribute pairs this provider with ISmppGUIService, which this class implements.
	/// </summary>
	[WCFService(typeof(SMPPExtensionProvider), typeof(ISmppGUIService))]
	class SMPPExtensionProvider : SmsCommonExtensionProvider, ISmppGUIService
	{
		public override string DisplayName
		{
			get { return "SMPP connection"; }
		}

		public override string ShortDescription
		{
			get { return "Setup an SMPP link to an Internet based SMS service provider and send/receive SMS over the Internet."; }
		}

		public override string LongDescription
		{
			get { return "Use this SMPP connection to connect Ozeki Phone System XE to a cloud SMS service provider. You may also setup your Android Mobile to provide SMS service with the <b><a href=\"http://sms-vendor.example/index.php?owpn=7\" style=\"font-size: small !important\" target=\"_blank\">Ozeki Android SMPP SMS Gateway App</a></b>."; }  
		}

		public override string ConfigGuideURL
		{
			get { return "http://www.phone-vendor.example/voip-how-to-provide-an-sms-service-to-your-customers-1151.html"; }
		}

		public override string CategoryIcon
		{
			get { return Pictures.SmppPlain; }
		}

		public override string EnabledIcon
		{
			get { return Pictures.SmppActive; }
		}

		public override string DisabledIcon
		{
			get { return Pictures.SmppDisabled; }
		}

		public override string DisconnectedIcon
		{
			get { return Pictures.SmppInactive; }
		}

		protected override string DetailsControllerName
		{
			get { return "SmsSmppDetails"; }
		}

		public override string CategoryName
		{
			get { return "Web & Mobile"; }
		}

		public override string GetLoggerName(string id)
		{
            // For example, id SMPPService1 gives logger OutsideLine.SmppConnection.SMPPService1.
            return "OutsideLine.SmppConnection." + id;
		}

		public override ExtensionType ExtensionType
		{
			get { return ExtensionType.OutsideLine; }
		}

		public override string TypeName
		{
			get { return "SMPPConnection"; }
		}

		public new ConfigSmppDriver Get(string name)
		{
			// The as cast returns null when the id holds a config of another type, such as a modem
			// config.
			return base.Get(name) as ConfigSmppDriver;
		}

		public bool Add(ConfigSmppDriver config)
		{
			// New configs are always stored enabled, whatever the caller set.
			config.Enabled = true;
			return base.Add(config);
		}

		public bool Modify(ConfigSmppDriver config)
		{
			return base.Modify(config);
		}

		public override VeltaBex.GUI.Extension.ExtensionInfo GetExtensionInfo(string id)
		{
			// Going through the typed Get makes ids of other config types yield null instead of
			// info.
			ConfigSmppDriver config = Get(id);

			if (config == null)
			{
				return null;
			}
			return base.GetExtensionInfo(id);
		}

		public new ConfigSmppDriver GetSkeleton()
		{
			// Only the ID is taken from the base skeleton; every other field keeps the
			// ConfigSmppDriver defaults.
			ConfigDriverBase c = base.GetSkeleton();

			return new ConfigSmppDriver() { ID = c.ID};
		}

		public List<ConfigSmppDriver> GetAllConfig()
		{

			List<ConfigSmppDriver> l = new List<ConfigSmppDriver>();
			// The store holds both driver types, so the loop keeps only SMPP configs.
			List<ConfigDriverBase> configs = this.configStore.GetAll();

			foreach (ConfigDriverBase cfg in configs)
			{
				ConfigSmppDriver smscfg = cfg as ConfigSmppDriver;

				if (smscfg != null)
				{
					l.Add(smscfg);
				}
			}

			return l;
		}

		#region ExtensionProvider implementation

		/// <summary>
		/// Only the enabled status text is overridden here; the other status texts come from the
		/// base.
		/// </summary>
		protected override string StatusEnabled
		{
			get { return "Online, connected to the SMPP server"; }
		}

		#endregion

		public override List<NotificationEntry> GetNotifications(string id)
		{
			// No notifications are produced; each call returns a new empty list.
			return new List<NotificationEntry>();
		}
	}

	[WCFService(typeof(SMSModemExtensionProvider), typeof(IGsmModemGUIService))]
	class SMSModemExtensionProvider : SmsCommonExtensionProvider, IGsmModemGUIService
	{
		ISmsEngine smsEngine;

		public SMSModemExtensionProvider()
		{
			// The SMS engine is resolved once per provider instance and then used by the
			// autodetection methods.
			this.smsEngine = GarmeNia.ServiceLocator.ServiceLocator.GetService<ISmsEngine>();
		}

		public override string DisplayName
		{
			get
			{
				return "SMS modem";
			}
		}

		public override string ShortDescription
		{
			get
			{
				return "Connect a mobile phone to your PBX with a phone-to-PC data cable to send/receive SMS messages.";
			}
		}

		public override string LongDescription
		{
			get
			{
				return "This option allows you to use a mobile phone or wireless modem connected to the PC with a phone-to-PC data cable to send and receive SMS messages. The mobile phone or modem contains a SIM card, which you can buy from any GSM service provider.";
			}

		}

		public override string ConfigGuideURL
		{
			get { return "http://www.phone-vendor.example/gsm-modem-connection-611.html"; }
		}

		public override string CategoryIcon
		{
			get
			{
				return Pictures.GsmModemPlain;
			}
		}

		public override string EnabledIcon
		{
			get
			{
				return Pictures.GsmModemActive;
			}
		}

		public override string DisabledIcon
		{
			get
			{
				return Pictures.GsmModemDisabled;
			}
		}

		public override string DisconnectedIcon
		{
			get
			{
				return Pictures.GsmModemInactive;
			}
		}

		protected override string DetailsControllerName
		{
			get { return "SmsGsmDetails"; }
		}

		public override string CategoryName
		{
			get { return "Web & Mobile"; }
		}

		public override string TypeName
		{
			get { return "SMSModem"; }
		}

		public new ConfigGSMModemDriver Get(string id)
		{
			// Returns null for ids that hold SMPP configs.
			return base.Get(id) as ConfigGSMModemDriver;
		}

		public bool Add(ConfigGSMModemDriver config)
		{
			// As with SMPP, added modem configs are always enabled.
			config.Enabled = true;
			return base.Add(config);
		}

		public bool Modify(ConfigGSMModemDriver config)
		{
			return base.Modify(config);
		}

		public new ConfigGSMModemDriver GetSkeleton()
		{
			ConfigDriverBase c = base.GetSkeleton();

			return new ConfigGSMModemDriver() { ID = c.ID };
		}

		public override string GetLoggerName(string id)
		{
			// For example, id SMSModem1 gives OutsideLine.GsmModemConnection.SMSModem1.
			return "OutsideLine.GsmModemConnection." + id;
		}

		public override ExtensionType ExtensionType
		{
			get { return ExtensionType.OutsideLine; }
		}

		public override VeltaBex.GUI.Extension.ExtensionInfo GetExtensionInfo(string id)
		{
			ConfigGSMModemDriver config = Get(id);

			if (config == null)
			{
				return null;
			}
			return base.GetExtensionInfo(id);
		}

		public List<ConfigGSMModemDriver> GetAllConfig()
		{

			List<ConfigGSMModemDriver> l = new List<ConfigGSMModemDriver>();
			// Keeps only modem configs from the shared store.
			List<ConfigDriverBase> configs = this.configStore.GetAll();

			foreach (ConfigDriverBase cfg in configs)
			{
				ConfigGSMModemDriver smscfg = cfg as ConfigGSMModemDriver;

				if (smscfg != null)
				{
					l.Add(smscfg);
				}
			}

			return l;
		}

		public bool AutodetectGsmModem(string drvId, string portName)
		{
			// Starting detection, stopping it and reading its result all pass the driver id to the
			// engine.
			return this.smsEngine.AutodetectGsmModem(drvId, portName);
		}

		public bool AutodetectGsmModemStop(string drvId, string portName)
		{
			// Returns true after asking the engine to stop, without checking any outcome.
			this.smsEngine.AutodetectGsmModemStop(drvId);
			return true;
		}

		public PridaRa.GsmModemAutodetectionResult GetGsmModemDetectionResult(string drvId)
		{
			return this.smsEngine.GetGsmModemDetectionResult(drvId);
		}

		public override List<NotificationEntry> GetNotifications(string id)
		{
			return new List<NotificationEntry>();
		}
	}
}
