/*
 * Upgrades a stored collection configuration from the version read in app.config to
 * CurrentConfigVersion. ConvertSettings indexes the converters by the version they read, loads the
 * old collection by calling the settings store's ReadSettings through reflection, then walks each
 * element along the converter chain. The chain ends when a converter's NewConfigVersion equals
 * CurrentConfigVersion. Any exception in the process is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using log4net;

namespace GarmeNia.Settings
{
    /// <summary>
    /// Base configstore implementation for collections.
    /// </summary>
    /// <typeparam name="T">Element type in the collection.</typeparam>
    public abstract class BaseCollectionConfigStore<T> : AbstractCollectionConfigStore<CollectionConfigs<T>, T>, IBaseCollectionConfigStore<T>
        where T : EventArgs
    {
        /// <summary>
        /// Converts app.config settings.
        /// </summary>
        /// <param name="readedConfigVersion">Readed configuration version from the app.config file.</param>
        /// <returns>Returns the converted config.</returns>
        /// <exception cref="System.Exception">
        /// Configuration converter was not found.
        /// or
        /// Current configuration cannot be converted.
        /// </exception>
        protected override CollectionConfigs<T> ConvertSettings(string readedConfigVersion)
        {
            var logger = LogManager.GetLogger("BaseCollectionConfigStore.DebugLogger");
            try
            {
                logger.DebugFormat("Readconfigversion is {0}", readedConfigVersion);

                // Create converter cache, to find old converter.
                var configConverters = GetConfigConverters();
                if (configConverters == null)
                {
                    logger.DebugFormat("Config converters returned null. Config store: {0}", ConfigName);
                }

                // Keys are OldConfigVersion, so each version maps to one converter; two converters
                // with the same OldConfigVersion make Add throw, and that exception is logged and
                // rethrown.
                var configCache = new Dictionary<string, IConfigConverter>();
                foreach (var configConverter in configConverters)
                {
                    configCache.Add(configConverter.OldConfigVersion, configConverter);
                }

                // The read version must have a converter; a version with none stops conversion
                // before any settings are read.
                if (!configCache.ContainsKey(readedConfigVersion))
                {
                    throw new Exception(string.Format("{0} Configuration converter was not found.", readedConfigVersion));
                }

                logger.Debug("Created config converter cache");

                // Get old configurations.
                var converter = configCache[readedConfigVersion];
                var oldConfigType = converter.OldConfigType;

                // The old element type is known only at run time, so ReadSettings is found on the
                // store's run-time type and closed over it by reflection.
                var storeType = settingsStore.GetType();
                var readSettingsMethod = storeType.GetMethod("ReadSettings");

                logger.Debug("Created settings store method cache");

                var rawCollectionConfigs = typeof(CollectionConfigs<>);
                // For example, if OldConfigType is a type A, this builds CollectionConfigs<A>, the
                // shape the old settings were saved in.
                var oldCollectionConfigType = rawCollectionConfigs.MakeGenericType(oldConfigType);

                logger.Debug("Created generic collection type");

                var readSettingsMethodGeneric = readSettingsMethod.MakeGenericMethod(oldCollectionConfigType);

                logger.Debug("Created generic collection method");

                // Save a collection of old configurations into a dynamic type.
                // Collections do not allow inheritance, thus dynamic is needed.
                dynamic oldConfigs = readSettingsMethodGeneric.Invoke(settingsStore, new object[] { ConfigName });

                logger.Debug("Created old configuration");

                if (oldConfigs == null)
                {
                    throw new Exception(string.Format("Current configuration cannot be converted from {0} to {1}.", converter.OldConfigVersion, converter.NewConfigVersion));
                }

                var newConfigs = new HashSet<T>();
                // Each old element is converted on its own, so one element that cannot be
                // converted makes the whole conversion fail.
                foreach (var oldConfig in oldConfigs.Elements)
                {
                    // Convert old configuration to new version.
                    dynamic devConfig = converter.ConvertFromPreviousVersion(oldConfig);

                    var nextConfigVersion = converter.NewConfigVersion;
                    // Trace with read version "1", converters 1→2 and 2→3, and current "3": the
                    // first step gives version 2, the loop looks up converter 2, converts to 3,
                    // and stops; if the first converter already yields the current version, the
                    // loop body never runs.
                    while (nextConfigVersion != CurrentConfigVersion)
                    {
                        // A gap in the chain, such as no converter for an intermediate version,
                        // throws instead of returning a partly converted element.
                        if (!configCache.ContainsKey(nextConfigVersion))
                        {
                            throw new Exception(string.Format("{0} Configuration converter was not found.", nextConfigVersion));
                        }

                        var currentConverter = configCache[nextConfigVersion];
                        devConfig = currentConverter.ConvertFromPreviousVersion(devConfig);
                        if (devConfig == null)
                        {
                            throw new Exception(string.Format("Current configuration cannot be converted from {0} to {1}.", converter.OldConfigVersion, converter.NewConfigVersion));
                        }

                        nextConfigVersion = currentConverter.NewConfigVersion;
                    }

                    // devConfig is dynamic, so its conversion to T happens at run time; elements
                    // equal under T's equality collapse into one in the HashSet.
                    newConfigs.Add(devConfig);
                }

                logger.Debug("Conversion completed");

                // The result is stamped with CurrentConfigVersion, because the loop above stops
                // only when that version is reached.
                return new CollectionConfigs<T> { ConfigVersion = CurrentConfigVersion, Elements = newConfigs };
            }
            catch (Exception e)
            {
                // The message and the stack trace are logged separately before the exception is
                // thrown again to the caller.
                logger.ErrorFormat("Error orruced while converting config: {0}", e.Message);
                logger.ErrorFormat("Error orruced while converting config: {0}", e.StackTrace);
                throw e;
            }
        }
    }
}
