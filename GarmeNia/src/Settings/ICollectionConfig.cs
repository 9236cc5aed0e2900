using System.Collections.Generic;

namespace GarmeNia.Settings
{
    public interface ICollectionConfig<T> : IConfig {

        /// <summary>
        /// Gets the elements.
        /// </summary>
        /// <returns>The elements.</returns>
        HashSet<T> Elements { get; set; }
    }
}
