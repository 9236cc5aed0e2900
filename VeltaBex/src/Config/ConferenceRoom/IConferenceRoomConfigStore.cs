using GarmeNia.Settings;

namespace VeltaBex.Config.ConferenceRoom
{
    /// <summary>
    /// Store of the conference rooms.
    /// </summary>
    public interface IConferenceRoomConfigStore : IBaseCollectionConfigStore<ConferenceRoomConfig>
    {
    }
}
