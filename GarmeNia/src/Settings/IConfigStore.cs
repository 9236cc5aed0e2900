/*
 * Holds one settings object and raises SettingsChanged and property-change notifications.
 */
using System;
using System.ComponentModel;

namespace GarmeNia.Settings
{
    public interface IConfigStore<T> : INotifyPropertyChanged where T : EventArgs {

        T Settings { get; set; }

        event EventHandler<ConfigurationChangedEventArgs<T>> SettingsChanged;
    }
}
