/*
 * Event data holding the configuration before and after a change; both values are set once in the
 * constructor.
 */
using System;

namespace GarmeNia.Settings
{
    public class ConfigurationChangedEventArgs<T> : EventArgs
    {
        public ConfigurationChangedEventArgs(T oldConfig, T newConfig)
        {
            OldConfig = oldConfig;
            NewConfig = newConfig;
        }

        public T OldConfig { get; private set; }

        public T NewConfig { get; private set; }
    }
}
