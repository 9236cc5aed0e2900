using log4net;
using VeltaBex.Message.SMS;
using GarmeNia;
using GarmeNia.Concurrent;
using PridaRa;
using PridaRa.Config;
using BrireRex.Config;
using BrireRex.Drivers.Common;
using BrireRex.Drivers.GsmModem;
using BrireRex.Drivers.MockDriver;
using BrireRex.Drivers.SMPPDriver;
using BrireRex.Log;
using System.Collections.Generic;
using System.Linq;

namespace BrireRex
{
    /// <summary>
    /// SMS plugin fönyegének modell réteg része. a UI réteg adatbázis goenratait tölti, ő magába nem kévan tartalmat, ő csak nyilvátartást visz.
    /// Ha a UI-ban ehhez kell módosítani akkor arrol esemény híváson keresztül értesitjük és ő utána változtathat \ hozzáadhat stb
    /// Ezt a moduált fogja a sms szervíz host i \ g  példányozni
    /// 
    /// </summary>
    public class MockEngine : PridaRa.ISmsService
    {
        private ILog logger;

        private MockSmsConfigStore configStore;
        /// <summary>
        /// Plugin által használt drivereket gyüjti ki
        /// </summary>
        internal ConcurrentList<IDriver> Drivers { get; private set; }

        /// <summary>
        /// Ez a plugin konstruktora de nem jelnik meg a host ban csak a servicehos modulban
        /// </summary>
        public MockEngine()
        {
            logger = LogManager.GetLogger("SmsEngine");
            LogMessageSource.RegisterLogCodes();
            //Mind akikat akik driverként boruznak be
            Drivers = new ConcurrentList<IDriver>();
            // The configuration is loaded before the detection manager exists, so driver
            // construction here cannot depend on the detection manager.
            LoadConfiguration();
            detecionManager = new GsmModemDetecionManager();
        }


        #region configdialog kell nekünk

        /// <summary>
        /// Konfiguráció betöltése a confstore-ból (xml vagy db)
        /// </summary>
        private void LoadConfiguration()
        {
            configStore = new MockSmsConfigStore();
            // Drivers for stored configs are built first. The subscription comes after that loop,
            // so these configs are never added a second time through the event handler.
            foreach (ConfigDriverBase configDriver in configStore.GetDriverConfigs())
            {
                AddDriverToList(configDriver);
            }
            // This subscription is made before the default SMPP config is added below. If the
            // store raises DriverConfigAdded for that config, its driver reaches the Drivers list
            // through the handler rather than here.
            configStore.DriverConfigAdded += configStore_DriverConfigAdded;


            // The local SMPP config is created only when no config with this ID exists, so
            // repeated loads never add a second one. It is stored disabled.
            if (configStore.GetDriverConfig("SmppDriverLocal") == null)
            {
                ConfigSmppDriver configSmpp = new ConfigSmppDriver();
                configSmpp.ID = "SmppDriverLocal";
                configSmpp.Enabled = false;
                configSmpp.SmppServerAddress = "127.0.0.1";
                configSmpp.SmppServerPort = 9500;
                configSmpp.Username = "TestSmpp";
                configSmpp.Password = "<SMPP_PASSWORD>";
                configStore.AddDriverConfig(configSmpp);
            }
        }


        void configStore_DriverConfigAdded(object sender, ConfigDriverEventArgs e)
        {
            AddDriverToList(e.DriverConfig);
        }


        #endregion


        #region A plugin kezdési és leállitási metódusai (a product host indítja el és állitja le őket)


        /// <summary>
        /// Motor start
        /// </summary>
        public void Start()
        {
        }

        /// <summary>
        /// Motor leállitás
        /// </summary>
        public void Stop()
        {
        }


        #endregion



        #region Drivers / get by name


        /// <summary>
        /// Driver interface lekérése név alapján
        /// </summary>
        /// <param name="name">Driver neve</param>
        /// <returns>IDriver</returns>
        public IDriver GetDriver(string name)
        {
            // Returns the first driver whose DriverName matches, or null if none does. When
            // several drivers share a name, only the first can be reached this way.
            return Drivers.FirstOrDefault(item => item.DriverName == name);
       
        }

        /// <summary>
        /// Visszaadja a drivereket.
        /// </summary>
        /// <returns>List[IDriver]</returns>
        public List<IDriver> GetDrivers()
        {
            // Returns a snapshot copy. Callers can enumerate or change it without touching the
            // concurrent Drivers list.
            return Drivers.ToList();
 
        }

        /// <summary>
        /// A megadott konfigurációs objektum segítségével létrehozza a driver objektumot és hozzáadja a driverek listájához.
        /// </summary>
        /// <param name="config">Driver konfigurációt tartalmazó objektum</param>
        private void AddDriverToList(ConfigDriverBase config)
        {
            // A config of any type not handled below produces no driver and is silently ignored.
            IDriver driver = null;
            // The type tests run in this order. If one config class derives from another, the
            // first matching branch decides which driver is built.
            if (config is ConfigGSMModemDriver)
            {
                driver = new DriverGsmModem((ConfigGSMModemDriver)config);
            }
            else if (config is ConfigMockSlowDriver)
            {
                driver = new DriverMockSlow((ConfigMockSlowDriver)config);
            }
            else if (config is ConfigSmppDriver)
            {
                driver = new DriverSmpp((ConfigSmppDriver)config);

            }
            if (driver != null)
            {
                Drivers.Add(driver);
                // Every driver in the list is wired to persist its own config. This handler is the
                // only path from a driver back to the store.
                driver.SaveConfigurationRequired += tmpdriver_SaveConfigurationRequired;
            }
        }

        /// <summary>
        /// A paraméterben kapott driver-hoz tartozó konfigurációt elmenti
        /// </summary>
        /// <param name="e">driver (GenericEventArgs)</param>
        void tmpdriver_SaveConfigurationRequired(object sender, GarmeNia.Util.GenericEventArgs<ConfigDriverBase> e)
        {
            // The no-event variant is used so that saving a driver's config does not come back
            // through DriverConfigAdded and create a duplicate driver.
            configStore.ModifyDriverConfigWithOutEvent(e.Item);
        }
        #endregion


        #region SMS küldés

        public SmsProcessingStatus SendSmsMessage(Envelope envelope, string driverID)
        {
            // The lookup is by DriverId, not DriverName as in GetDriver.
            IDriver driverOnProtal = Drivers.FirstOrDefault(item => item.DriverId == driverID);
            // An unknown driver ID is reported as NotValidSms, and no message is submitted.
            if (driverOnProtal == null)
            {
                return SmsProcessingStatus.NotValidSms;
            }


            MessagePacket smsMessage = driverOnProtal.SubmitMessage(new MessagePacket(envelope, "teszt"));

            // The returned status is the one the driver set on the packet it returned, not on the
            // packet passed in.
            return smsMessage.Status;
        }
        #endregion

        public OperationSendSmsResult SendSmsOnDriver(OperationSendSmsData data)
        {
            IDriver driver = Drivers.FirstOrDefault(item => item.DriverId == data.SenderDriverId);
            if (driver == null)
            {
                return new OperationSendSmsResult("", SmsProcessingStatus.Offline);
            }
            MessagePacket packet = driver.SubmitMessage(new MessagePacket(new EnvelopeSMSText(data.Originator, data.Recipient, data.MessageData)));
            return new OperationSendSmsResult(packet.Envelope.MessageId, packet.Status);
        }

        public void SaveConfig(ConfigDriverBase config)
        {
            configStore.ModifyDriverConfig(config);
        }


        GsmModemDetecionManager detecionManager;

        public bool AutodetectGsmModem(string drvid, string portName)
        {
            return detecionManager.AutodetectGsmModemStart(drvid, portName);
        }


        public void AutodetectGsmModemStop(string drvid)
        {
            detecionManager.AutodetectGsmModemStop(drvid);

        }
    }
}
