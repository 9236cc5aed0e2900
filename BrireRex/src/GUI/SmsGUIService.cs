/*
 * Serves GUI-side requests: a driver configuration is looked up by id in the config store, and a
 * send request is handed to the SMS engine. DriverConfigsResults carries a row count and a list of
 * driver configurations for data contract serialization.
 */
using System.Collections.Generic;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using PridaRa;
using PridaRa.Config;
using System.Runtime.Serialization;
using BrireRex.Drivers.Common;




namespace BrireRex.GUI
{
    /// <summary>
    /// DataContractSerializer writes only the members marked DataMember.
    /// </summary>
    [DataContract]
    internal class DriverConfigsResults
    {

        [DataMember]
        public int RowCount;
        [DataMember]
        public List<ConfigDriverBase> DriverConfigs;


        public DriverConfigsResults() { }


        public DriverConfigsResults(int rowCount, List<ConfigDriverBase> driverConfigs)
        {
            RowCount = rowCount;
            DriverConfigs = driverConfigs;
        }
    }

    /// <summary>
    /// SmsService implementaion  iface implementációja
    /// Amit az SMS Service nyuggaból fog meghívni
    /// </summary>
    internal class SmsGUIService : ISmsGUIService
    {

        private ISmsConfigStore configStore;

        private ISmsEngine smsEngine;


        public SmsGUIService()
        {
            // Both services are resolved once here and reused for every later call.
            configStore = ServiceLocator.GetService<ISmsConfigStore>();
            smsEngine = ServiceLocator.GetService<ISmsEngine>();
        }


        public ConfigDriverBase GetDriverConnectionbyID(string id)
        {
            return configStore.Get(id);
        }

        public OperationSendSmsResult SendSmsOnDriver(OperationSendSmsData data)
        {
            // The engine must also implement ISmsService; otherwise the cast throws
            // InvalidCastException.
            return ((ISmsService)smsEngine).SendSmsOnDriver(data);
        }
    }
}
