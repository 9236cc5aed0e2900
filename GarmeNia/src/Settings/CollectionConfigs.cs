using System.Collections.Generic;

namespace GarmeNia.Settings
{
    /// <summary>
    /// Wrapper class of collection configurations.
    /// </summary>
    /// <typeparam name="T">Element type in collection.</typeparam>
    public class CollectionConfigs<T> : Configuration, ICollectionConfig<T>
    {
        /// <summary>
        /// CTOR
        /// </summary>
        public CollectionConfigs()
        {
            // A new wrapper always starts with an empty set rather than null, so reading Elements
            // before loading still enumerates safely.
            Elements = new HashSet<T>();
        }
        
        /// <inheritdoc />
        [Attributes.ConfigField]
        public HashSet<T> Elements { get; set; }
    }
}
