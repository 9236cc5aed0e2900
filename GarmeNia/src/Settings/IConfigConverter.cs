using System;
using System.Linq;

namespace GarmeNia.Settings
{
    public interface IConfigConverter
    {

        string OldConfigVersion { get; }

        Type OldConfigType { get; }

        string NewConfigVersion { get; }

        /// <summary>
        /// Converts the given previous config version to the latest one.
        /// </summary>
        /// <returns>The from previous version.</returns>
        /// <param name="config">Config.</param>
        object ConvertFromPreviousVersion(object config);
    }
}
