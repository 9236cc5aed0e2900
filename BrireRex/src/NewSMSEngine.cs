/*
 * Keeps one SMS driver object for each stored driver configuration. Requests from the GUI, from
 * GSM autodetection and from message sending go to the driver whose DriverId matches.
 * LoadConfiguration builds the drivers from the config store and then follows the store's add,
 * remove and modify events, creating, tearing down, reconnecting or reconfiguring drivers to
 * match. Every lookup is a FirstOrDefault on DriverId over the shared driver list: send requests
 * for an unknown id return Offline, and GSM autodetection requests fall back to a separate
 * detection manager. The expected order is construction, LoadConfiguration, Start and finally
 * Stop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using log4net;
using BrireRex.Config;

using GarmeNia.Settings;
using GarmeNia.Concurrent;
using GarmeNia.Util;
using GarmeNia.ServiceLocator;


using PridaRa.Config;

using VeltaBex.Message.SMS;

using PridaRa;


namespace BrireRex
{
    [Export(typeof(ISmsEngine))]
    [Export(typeof(ISmsService))]
    class NewSMSEngine : ISmsEngine, ISmsService
    {
        #region fields

        /// <summary>
        /// PBX extension container that drivers are added to. Drivers with AllwaysHoldInContainer
        /// stay in it permanently; the others are in it only while they report themselves
        /// available.
        /// </summary>
        Ozeki.VoIP.PBX.Services.IExtensionContainer
            extensionContainer;

        ILog logger;
        /// <summary>
        /// Supplies the driver configurations and their change events, and receives the configs
        /// that drivers or EnableOrDisableDriver write back.
        /// </summary>
        SmsConfigStore smsConfigStore;

        /// <summary>
        /// List of drivers
        /// </summary>
        ConcurrentList<Drivers.Common.IDriver> driverExtensions;
        #endregion

        /// <summary>
        /// Serves GSM autodetection for driver ids that have no driver object in driverExtensions.
        /// </summary>
        GsmModemDetecionManager detecionManager;
        public NewSMSEngine()
        {

            logger = LogManager.GetLogger("SmsEngine");

            driverExtensions = new ConcurrentList<Drivers.Common.IDriver>();

            // The services are fetched once here, so the service locator must already provide them
            // when the engine is constructed.
            extensionContainer = ServiceLocator.GetService
                <Ozeki.VoIP.PBX.Services.IExtensionContainer>();

            smsConfigStore = ServiceLocator.GetService<SmsConfigStore>();

            detecionManager = new GsmModemDetecionManager();
        }

        #region configuration load

        /// <summary>
        /// Called from SmsCoreService's constructor, which runs before Start. A second call would
        /// add every stored driver again and subscribe each handler a second time.
        /// </summary>
        public void LoadConfiguration()
        {

            PridaRa.Config.ConfigDriverBase[] drivers = smsConfigStore.GetAll().ToArray();

            foreach (ConfigDriverBase driver in drivers)
            {
                // Passing false means drivers are only created here, not connected; Start connects
                // the enabled ones later.
                AddDriverToSystem(driver,false);
            }


            // The events are subscribed only after the initial pass, so the existing configs are
            // built by the loop above and later changes arrive through these handlers.
            smsConfigStore.CollectionItemAdded += 
                new EventHandler<ConfigDriverBase>(smsConfigStore_DriverConfigAdded);

            smsConfigStore.CollectionItemRemoved += 
                new EventHandler<ConfigDriverBase>(smsConfigStore_DriverConfigRemoved);

            smsConfigStore.CollectionItemModified += 
                new EventHandler<ConfigurationChangedEventArgs<ConfigDriverBase>>(smsConfigStore_DriverConfigModified);
        }

        void smsConfigStore_DriverConfigAdded(object sender, ConfigDriverBase e)
        {
            // Configs added at runtime are connected immediately if they are enabled, because
            // Start will not run again for them.
            AddDriverToSystem(e, true);
        }

        void smsConfigStore_DriverConfigRemoved(object sender, ConfigDriverBase e)
        {
            Drivers.Common.IDriver extension = driverExtensions.
                FirstOrDefault(item => item.DriverId == e.ID);

            if (extension != null)
            {
                // Teardown runs in a fixed order: leave the container, disconnect, mark
                // uninstalled, unsubscribe, drop from the list, then dispose. The handlers are
                // detached before Dispose, so events raised during disposal no longer reach this
                // engine. The cast to Driverbase throws if a driver implements only IDriver.
                extensionContainer.TryRemoveExtension(
                    extension);

                extension.Disconnect();
                ((Drivers.Common.Driverbase)extension).MarkAsUninstalled();

                extension.SaveConfigurationRequired
                    -= tmpdriver_SaveConfigurationRequired;

                extension.DriverAvailabilityChanged
                    -= tmpdriver_DriverAvailabilityChanged;

                driverExtensions.TryRemove(extension);

                extension.Dispose();
            }
        }

        /// <summary>
        /// Enable/disable changes are handled first; only when Enabled is unchanged and stays true
        /// is the driver restarted. The new config is applied before the reconnect, so Connect
        /// runs on the new settings.
        /// </summary>
        void smsConfigStore_DriverConfigModified(object sender, ConfigurationChangedEventArgs<ConfigDriverBase> e)
        {
            Drivers.Common.IDriver extension = driverExtensions.
                FirstOrDefault(item => item.DriverId == e.NewConfig.ID);


            if (extension != null)
            {
                // Example: old Enabled=true and new Enabled=false makes
                // HandleEnableDisableOperation disconnect and return true, so there is no restart.
                // With true and true it returns false, and the driver is restarted. With false and
                // false nothing is connected. In all three cases the SetConfig below still runs.
                if (!HandleEnableDisableOperation(extension, e.NewConfig))
                {
                    // If not than reconnect the driver only if it is enabled
                    if (e.NewConfig.Enabled)
                    {
                        extension.Disconnect();
                        extension.SetConfig(e.NewConfig);
                        extension.Connect();
                    }
                }

                //Changing config on driver
                extension.SetConfig(e.NewConfig);
            }
        }

        /// <summary>
        /// If changed to enable or to disable handle it.
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="newConfig"></param>
        /// <returns></returns>
        private bool HandleEnableDisableOperation(
            Drivers.Common.IDriver driver,
            ConfigDriverBase newConfig)
        {
            // Compares the driver's current config with the incoming one. A true result means the
            // Enabled flag flipped and the connect or disconnect has already been done here.
            if (driver.GetConfig().Enabled != newConfig.Enabled)
            {
                if (!newConfig.Enabled && driver.GetConfig().Enabled)
                {
                    driver.Disconnect();
                }
                else if (newConfig.Enabled && !driver.GetConfig().Enabled)
                {
                    driver.Connect();
                }
                return true;
            }

            return false;
        }
        #endregion

        internal void Start()
        {
            // Only enabled drivers are connected; disabled ones stay in the list so that later
            // enable, modify or autodetect calls can still find them.
            foreach (Drivers.Common.IDriver driver in this.driverExtensions)
            {
                if (driver.GetConfig().Enabled)
                {
                    driver.Connect();
                }
            }
        }

        internal void Stop()
        {
            // Each driver is disconnected and then disposed. An exception from any driver ends the
            // loop, leaves the remaining drivers untouched and is swallowed.
            try
            {
                foreach (Drivers.Common.IDriver driver in this.driverExtensions)
                {
                    driver.Disconnect();
                    driver.Dispose();
                }
            }
            catch (System.Exception) { }
        }

        private void AddDriverToSystem(ConfigDriverBase config,bool startIfneeded)
        {
            Drivers.Common.IDriver driver;

            // The driver class is chosen from the runtime type of the config. For example, a
            // ConfigSmppDriver becomes a DriverSmpp. Any other config type throws
            // NotSupportedException before anything is added to the list or the container.
            if (config is PridaRa.Config.ConfigGSMModemDriver)
            {
                driver = new Drivers.GsmModem.DriverGsmModem(
                    (PridaRa.Config.ConfigGSMModemDriver)config);
            }
            else
                if (config is PridaRa.Config.ConfigMockSlowDriver)
            {
                driver = new Drivers.MockDriver.DriverMockSlow(
                    (PridaRa.Config.ConfigMockSlowDriver)config);
            }
            else
                if (config is PridaRa.Config.ConfigSmppDriver)
            {
                driver = new Drivers.SMPPDriver.DriverSmpp(
                    (PridaRa.Config.ConfigSmppDriver)config);
            }
            else
            {
                throw new NotSupportedException("Not identified sms driver configuration " + config.ToString());
            }

            if (driver != null)
            {
                driverExtensions.Add(driver);

                // Drivers held permanently are put in the container now. The others enter it only
                // when they report availability through tmpdriver_DriverAvailabilityChanged.
                if (driver.GetConfig().AllwaysHoldInContainer)
                {
                    extensionContainer.TryAddExtension(
                        driver);
                }

                driver.SaveConfigurationRequired
                    += tmpdriver_SaveConfigurationRequired;

                driver.DriverAvailabilityChanged
                    += tmpdriver_DriverAvailabilityChanged;

                if (startIfneeded && driver.GetConfig().Enabled)
                {
                    driver.Connect();
                }

            }
        }

        /// <summary>
        /// The sender must be both an IExtensionBase and an IDriver, because it is cast to each of
        /// them.
        /// </summary>
        void tmpdriver_DriverAvailabilityChanged(object sender, GenericEventArgs<bool> e)
        {
            if (e.Item)
            {
                extensionContainer.TryAddExtension(
                    (Ozeki.VoIP.IExtensionBase)sender);
            }
            else // The driver becomes unavailable
            {
                // If not configured for allways hold 
                // it will be removed if the driver become unavailable
                // this will stop the auto retry
                //so the driver must be restarted by the system

                if (!((Drivers.Common.IDriver)sender).GetConfig().AllwaysHoldInContainer)
                {
                    extensionContainer.TryRemoveExtension(
                        (Ozeki.VoIP.IExtensionBase)sender);
                }
            }
        }

        void tmpdriver_SaveConfigurationRequired(object sender, GenericEventArgs<ConfigDriverBase> e)
        {
            // Writes the config a driver reports back into the store through the store's
            // WithOutEvent method, rather than the Modify used in EnableOrDisableDriver.
            smsConfigStore.ModifyDriverConfigWithOutEvent(e.Item);
        }

        public void EnableOrDisableDriver(string drvid, bool desiredState)
        {
            Drivers.Common.IDriver extension = driverExtensions.
                    FirstOrDefault(item => item.DriverId == drvid);

            if (extension != null)
            {
                // Disabling disconnects right away. Enabling only sets the flag here and leaves
                // any reconnect to whatever follows the store update.
                if (!desiredState) extension.Disconnect();

                // GetConfig's object itself is changed, and that same object is handed to the
                // store.
                extension.GetConfig().Enabled = desiredState;

                smsConfigStore.Modify(extension.GetConfig());
            }
        }


        /**
         * Autodetect operation can be started any time even if driver is down
         * 
         * because of that physical comport check is important
         */
        public bool AutodetectGsmModem(string drvid, string portName)
        {
            Drivers.Common.IDriver extension = driverExtensions.
                        FirstOrDefault(item => item.DriverId == drvid);

            // Being in the list means only that the driver's config was loaded, not that the
            // driver is connected. If the id belongs to a non-GSM driver, the cast throws
            // InvalidCastException.
            if (extension != null)//is started
            {
                BrireRex.Drivers.GsmModem.DriverGsmModem gsm = 
                    (BrireRex.Drivers.GsmModem.DriverGsmModem)extension;

                return gsm.ModemAutoDetect(portName);
            }
            else // is offline
            {
                return detecionManager.AutodetectGsmModemStart(drvid, portName);
            }
        }


        /**
         * Should be supported for sure, and should be also working without
         * stopping the driver
         * 
         */
        public void AutodetectGsmModemStop(string drvid)
        {

            Drivers.Common.IDriver extension = driverExtensions.
                FirstOrDefault(item => item.DriverId == drvid);

            // The same routing as AutodetectGsmModem applies, so a stop request reaches the same
            // place that the start went to as long as the driver list has not changed in between.
            if (extension != null)//is started
            {
                BrireRex.Drivers.GsmModem.DriverGsmModem gsm = 
                    (BrireRex.Drivers.GsmModem.DriverGsmModem)extension;

                gsm.ModemAutoDetecStopt();
            }
            else // is offline
            {
                detecionManager.AutodetectGsmModemStop(drvid);
            }
        }

        /**
         * 
         * It is very important to check if the driver 
         * is already offline to get its information 
         * with stateless operation (using the AutodetectManager)
         */
        public GsmModemAutodetectionResult GetGsmModemDetectionResult(string drvId)
        {
            Drivers.Common.IDriver extension = driverExtensions.
                FirstOrDefault(item => item.DriverId == drvId);

            // A configured driver answers from its own detection state; otherwise the stateless
            // detection manager is asked for the result stored under drvId.
            if (extension != null) //Is started
            {
                BrireRex.Drivers.GsmModem.DriverGsmModem gsm = 
                    (BrireRex.Drivers.GsmModem.DriverGsmModem)extension;

                return gsm.GetGsmModemDetectionResult();
            }
            else // is offline
            {
                return detecionManager.GetGsmModemDetectionResult(drvId);
            }
        }


        public OperationSendSmsResult SendSmsOnDriver(OperationSendSmsData data)
        {
            Drivers.Common.IDriver extension = driverExtensions.
                FirstOrDefault(item => item.DriverId == data.SenderDriverId);

            if (extension != null)
            {
                // The GUI supplies originator, recipient and text, and the envelope is tagged with
                // "GUI" as its creating extension.
                EnvelopeSMSText sms = new EnvelopeSMSText(data.Originator,
                    data.Recipient, data.MessageData);

                sms.ExtensionCreatedby = "GUI";

                MessagePacket p = extension.SubmitMessage(
                    new MessagePacket(sms));

                return new OperationSendSmsResult(
                    p.Envelope.MessageId, p.Status);
            }
            else
            {
                // An unknown driver id gives an empty message id together with Offline status.
                return new OperationSendSmsResult("",
                    SmsProcessingStatus.Offline);
            }
        }


        public SmsProcessingStatus SendSmsMessage(
            Envelope envelope, string driverID)
        {

            // could be that the extension is removed, 
            //so take it from driver list = extension list by the host info

            Drivers.Common.IDriver extension = driverExtensions.
                FirstOrDefault(item => item.DriverId == driverID);

            if (extension == null)
            {
                return SmsProcessingStatus.Offline;
            }

            // Unlike SendSmsOnDriver, the packet is built with the driver's ExtensionID, and only
            // the status is returned to the caller.
            MessagePacket packet = extension.SubmitMessage(
                        new MessagePacket(envelope,
                            extension.ExtensionID));

            return packet.Status;
        }
    }
}
