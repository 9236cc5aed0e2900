/*
 * Stores conference room configurations as a collection exported through MEF as
 * IConferenceRoomConfigStore. The base store does the work. This class only supplies the logger
 * name and the settings section name, and keys each item by its ID.
 */
using System.ComponentModel.Composition;
using VeltaBex.Config.ConferenceRoom;
using GarmeNia.Settings;

namespace JalvoNix.Config
{
    [Export(typeof(IConferenceRoomConfigStore))]
    class ConferenceRoomConfigStore : BaseCollectionConfigStore<ConferenceRoomConfig>, IConferenceRoomConfigStore
    {
        #region Overrides of BaseCollectionConfigStore<ConferenceRoomConfig>

        protected override string LoggerName
        {
            get { return "JalvoNix.Config.ConferenceRoomConfigStore"; }
        }

        protected override string ConfigName
        {
            get { return "ConferenceRoomSettings"; }
        }

        protected override string GetId(ConferenceRoomConfig item)
        {
            return item.ID;
        }

        #endregion
    }
}
