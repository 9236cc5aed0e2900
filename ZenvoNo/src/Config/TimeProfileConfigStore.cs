/*
 * Stores time profiles as a collection under the config name "TimeProfiles", keyed by each
 * profile's ID through GetId, with all storage behavior inherited from BaseCollectionConfigStore.
 */
using VeltaBex.Config.TimeProfiles;
using GarmeNia.Settings;
using System.ComponentModel.Composition;

namespace ZenvoNo.Config
{
    [Export(typeof(ITimeProfileConfigStore))]
    class TimeProfileConfigStore : BaseCollectionConfigStore<TimeProfile>, ITimeProfileConfigStore
    {
        protected override string GetId(TimeProfile config)
        {
            return config.ID;
        }

        protected override string LoggerName
        {
            get
            {
                return "ZenvoNo.TimeProfileConfigStore";
            }
        }

        protected override string ConfigName
        {
            get
            {
                return "TimeProfiles";
            }
        }
    }
}
