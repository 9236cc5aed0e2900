/*
 * Keeps the SMS driver configurations in memory as an SmsSettings object and persists them through
 * a MockFileSettingsStore rooted beside the executing assembly. Every read and change of that
 * object is done under the single locker object, and the lock is re-entrant, so the public methods
 * can call the internal helpers and SaveSettings while already holding it. Adding and removing
 * configs raises DriverConfigAdded or DriverConfigRemoved. Modifying a config raises no event. Any
 * change that adds a config writes the whole settings object back to the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNia;
using GarmeNia.Settings;
using log4net;
using PridaRa.Config;
using System.IO;
using System.Reflection;

namespace BrireRex.Config
{
    /// <summary>
    /// Exposes ISmsConfigStore-style members but does not declare the interface, and is constructed
    /// directly rather than exported.
    /// </summary>
    class MockSmsConfigStore
    {
        /// <summary>
        /// Locker for multi-threaded access
        /// </summary>
        private object locker;
        /// <summary>
        /// Logger object
        /// </summary>
        private ILog logger;
        /// <summary>
        /// This config store is loades and saves SMS message configurations to file.
        /// </summary>
        private ISettingsStore settingsStore;
        /// <summary>
        /// The location of the config file
        /// </summary>
        private string location;
        /// <summary>
        /// Internal storage
        /// </summary>
        private SmsSettings smsSettings;
        /// <summary>
        /// The default name of the configuration in the config store.
        /// </summary>
        private string settingsName = "SmsSettings";

        /// <summary>
        /// Creates new instance.
        /// </summary>
        public MockSmsConfigStore()
        {
            locker = new object();
            logger = LogManager.GetLogger("MockSmsConfigStore.Config");
            // The settings store is rooted at the folder that contains the executing assembly, not
            // at the process working directory.
            location = Path.GetDirectoryName((Assembly.GetExecutingAssembly().Location));
            settingsStore = new MockFileSettingsStore(location);
            // Loading here raises DriverConfigAdded for each stored config, but no handler can be
            // subscribed yet during construction, so those events reach nobody.
            LoadSettings();

        }

        /// <summary>
        /// Load settings from the settings store
        /// </summary>
        protected void LoadSettings()
        {
            // Event handlers run while this lock is held, so a handler on the same thread can call
            // back into the store but other threads wait.
            lock (locker)
            {
                // remove all deivers, invoke event
                if (smsSettings != null)
                {
                    // On a reload, subscribers are first told about every existing config being
                    // removed, so they can drop state before the new set is announced.
                    foreach (ConfigDriverBase drv in smsSettings.DriverConfigs)
                    {
                        OnDriverConfigRemoved(drv);
                    }
                }
                // Assigned before the read so that a failed read leaves an empty DriverConfigs set
                // instead of the previous settings or null.
                smsSettings = new SmsSettings();
                try
                {
                    logger.Info("Loading sms settings...");
                    // Reads the object stored under the key "SmsSettings". On success it replaces
                    // the fresh empty instance.
                    smsSettings = settingsStore.ReadSettings<SmsSettings>(settingsName);
                    logger.Info("Database settings loadeed");
                   
                }catch(SettingsStoreException e){
                    //van ilyen, nem baj..
                    logger.WarnFormat("Error during load sms settings: {0}",e.Message);
                }

                //invoke event
                foreach (ConfigDriverBase drv in smsSettings.DriverConfigs)
                {

                    OnDriverConfigAdded(drv);
                }
                
            }


        }


        /// <summary>
        /// Saves settings to config store.
        /// </summary>
        protected void SaveSettings()
        {
            // Failures are only logged and never rethrown, so callers such as AddDriverConfig
            // still report success when the write fails.
            try
            {
                lock (locker)
                {

                    settingsStore.WriteSettings<SmsSettings>(smsSettings, settingsName);
                }
            }
            catch (Exception e)
            {
                logger.ErrorFormat("Error during save Sms settings: {0}", e.Message);
               
            }
        }

        #region ISmsConfigStore Members




        /// <summary>
        /// Throws NullReferenceException on a null argument at the logging call, before the lock is
        /// taken.
        /// </summary>
        public bool AddDriverConfig(ConfigDriverBase driverConfig)
        {
            logger.DebugFormat("Adding {0} driver connection to configuration", driverConfig.ID);
            lock (locker)
            {
                // HashSet.Add's result is ignored, so a config already in the set still raises the
                // event and a save. The method returns true in every case.
                smsSettings.DriverConfigs.Add(driverConfig);
                OnDriverConfigAdded(driverConfig);
                // save settings
                SaveSettings();
                    
            }
            return true;
        }

        public bool RemoveDriverConfig(ConfigDriverBase driverConfig)
        {
            lock (locker)
            {

                // When the config is not in the set, no event is raised, nothing is saved, and
                // false is returned.
                if (smsSettings.DriverConfigs.Remove(driverConfig))
                {
                    logger.DebugFormat("Removing {0} driver connection from configuration", driverConfig.ID);

                    OnDriverConfigRemoved(driverConfig);

                    // save settings
                    SaveSettings();
                    return true;
                }
                else
                {
                    return false;
                }
            }
           
        }

        public bool ModifyDriverConfig(ConfigDriverBase newConfig)
        {
            // Goes through the same replace-by-ID path as ModifyDriverConfigWithOutEvent, so no
            // DriverConfigModified event is raised here.
            return InModifyDriverConfig(newConfig, false);
        }

        public ICollection<ConfigDriverBase> GetDriverConfigs()
        {
            lock (locker)
            {
                // Returns the live HashSet itself. The lock covers only fetching the reference, so
                // callers that enumerate or change it do so outside the lock.
                return smsSettings.DriverConfigs;
            }
        }

        public ConfigDriverBase GetDriverConfig(string driverName)
        {
            lock (locker)
            {
                // Returns the first config whose ID equals driverName, or null when none matches.
                // This behaves the same as GetDriverConfigByID.
                return smsSettings.DriverConfigs.FirstOrDefault(item => item.ID == driverName);
            }
            
        }

        /// <summary>
        /// Get driver config by ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ConfigDriverBase GetDriverConfigByID(string id)
        {
           
            lock (locker)
            {
                return smsSettings.DriverConfigs.FirstOrDefault(item => item.ID == id);
            }
        }

        public event EventHandler<ConfigDriverEventArgs> DriverConfigAdded;

        public event EventHandler<ConfigDriverEventArgs> DriverConfigRemoved;

        public event EventHandler<ConfigDriverEventArgs> DriverConfigModified;

        /// <summary>
        /// Raise DriverConigAdded Event
        /// </summary>
        /// <param name="config"></param>
        private void OnDriverConfigAdded(ConfigDriverBase config)
        {

            // Copies the delegate to a local so an unsubscribe on another thread between the null
            // check and the call cannot leave a null to invoke.
            EventHandler<ConfigDriverEventArgs> handler = this.DriverConfigAdded;
            if (handler != null)
            {
              
                handler(this, new ConfigDriverEventArgs(config));
            }
        }
        /// <summary>
        /// Raise DriverConfigRemoved Event
        /// </summary>
        /// <param name="config"></param>
        private void OnDriverConfigRemoved(ConfigDriverBase config)
        {

            EventHandler<ConfigDriverEventArgs> handler = this.DriverConfigRemoved;
            if (handler != null)
            {
              
                handler(this, new ConfigDriverEventArgs(config));
            }
        }

        #endregion


        /// <summary>
        /// without raising event
        /// </summary>
        /// <param name="conf"></param>
        /// <returns></returns>
        private bool InternalRemoveDriverConfig(ConfigDriverBase conf)
        {
            lock (locker)
            {
                if (smsSettings.DriverConfigs.Remove(conf))
                {
                   
                    return true;
                }
                else
                {
                    return false;
                }
           }
        }
        /// <summary>
        /// without raiseing event
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool InternalRemoveDriverConfigbyID(string id)
        {
            lock (locker)
            {
                // When no config has this ID, conf is null and HashSet.Remove(null) just returns
                // false, so a miss reports false without throwing. Nothing is saved here.
                ConfigDriverBase conf = smsSettings.DriverConfigs.FirstOrDefault(item => item.ID == id);
                if (smsSettings.DriverConfigs.Remove(conf))
                {

                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Remove driver by ID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="drvconf"></param>
        /// <returns></returns>
         private bool InternalRemoveDriverById(string id, out ConfigDriverBase drvconf)
        {
            lock (locker)
            {
                // On a miss, drvconf is set to null and false is returned. The removal raises no
                // event and does not save.
                drvconf = smsSettings.DriverConfigs.FirstOrDefault(drvconfig => drvconfig.ID == id);
                if (drvconf != null)
                {
                    logger.DebugFormat("Removing {0}, {1} driver connection from configuration", drvconf.ID, drvconf.ID.ToString());
                    smsSettings.DriverConfigs.Remove(drvconf);
                    return true;
                }

                return false;
            }
        }

         /// <summary>
         /// add modified driver
         /// </summary>
         /// <param name="conf"></param>
         /// <returns></returns>
         private bool InternalAddDriverconfig(ConfigDriverBase conf)
         {
             lock(locker){
                  // Saves immediately after adding, while still under the lock, so the file
                  // reflects the added config.
                  smsSettings.DriverConfigs.Add(conf);
                   // save settings
                   SaveSettings();
             }
             return true;
         }


         private bool InModifyDriverConfig(ConfigDriverBase driverConfig, bool raiseEvenet)
         {
             bool result;
             lock (locker)
             {
                 // Removing by ID first means an older entry with the same ID is gone before the
                 // new object is added. If no entry matches, the modify acts as a plain add. The
                 // removal result is overwritten, so the method reports only the add, which is
                 // always true.
                 result = InternalRemoveDriverConfigbyID(driverConfig.ID);
                 result = InternalAddDriverconfig(driverConfig);

                 return result;
             }
         }


         internal void ModifyDriverConfigWithOutEvent(ConfigDriverBase configDriverBase)
         {
             // Discards the result of the replace-and-save.
             InModifyDriverConfig(configDriverBase, false);
         }
    }
}
