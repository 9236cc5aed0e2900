using System;

namespace GarmeNia.Settings
{
    /// <summary>
    /// Collection config store whose settings are a CollectionConfigs of T.
    /// </summary>
    public interface IBaseCollectionConfigStore<T> : ICollectionConfigStore<CollectionConfigs<T>, T> where T : EventArgs
    {
    }
}
