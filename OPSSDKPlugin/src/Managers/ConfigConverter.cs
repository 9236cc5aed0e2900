/*
 * Adapts one PBX configuration store to the SDK's BaseConfig model. Reads map each store item to
 * TConverted. Add and Modify reverse-map the incoming config before writing it, and Remove passes
 * only its ID. ConfigType, the short name of TConverted, is the key callers use to pick this
 * converter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using OPSSDKCommon.Model.Config;
using OPSSDKPlugin.Util;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace OPSSDKPlugin.Managers
{
    internal class ConfigConverter<T, TConfigStore, TConverted>
        : IConfigConverter
            where T : System.EventArgs
            where TConfigStore : class, IBaseCollectionConfigStore<T>
            where TConverted : BaseConfig
    {
        /// <summary>
        /// Static fields belong to each closed generic type, so all converters with the same type
        /// arguments share one mapper and one initialized flag.
        /// </summary>
        private static Mapper<T, TConverted> mapper;
        private TConfigStore configStore;
        static int initialized;

        public ConfigConverter()
        {
            ConfigType = typeof(TConverted).Name;
            configStore = ServiceLocator.GetService<TConfigStore>();
            Init();
        }

        private void Init()
        {
            // Only the first constructor of each closed generic type creates the mapper.
            if (Interlocked.Exchange(ref initialized, 1) != 0)
            {
                return;
            }

            mapper = new Mapper<T, TConverted>();
        }

        public string ConfigType
        {
            get;
            private set;
        }

        public List<BaseConfig> GetConfigurations()
        {
            // Every stored item is mapped; an empty store gives an empty list.
            return configStore.GetAll().Select(item => (BaseConfig)mapper.Map(item)).ToList();
        }

        public bool Add(BaseConfig config)
        {
            // The cast throws InvalidCastException if config is not a TConverted.
            return configStore.Add(mapper.ReverseMap((TConverted)config));
        }

        public bool Remove(BaseConfig config)
        {
            return configStore.Remove(config.ID);
        }

        public bool Modify(BaseConfig config)
        {
            return configStore.Modify(mapper.ReverseMap((TConverted)config));
        }
    }
}
