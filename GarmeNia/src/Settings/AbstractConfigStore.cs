using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Timers;
using log4net;
using Microsoft.CSharp.RuntimeBinder;
using GarmeNia.Log;
using GarmeNia.ServiceLocator;

namespace GarmeNia.Settings
{
	/// <summary>
	/// Generic file system store based class for all types of config models.
	/// </summary>
	/// <typeparam name="T">Current concrete configuration model type.</typeparam>
	public abstract class AbstractConfigStore<T> : IConfigStore<T>, INotifyPropertyChanged where T : EventArgs, IConfig, new()
	{
		protected object Sync = new object();
		private T settings = default(T);
		private System.Timers.Timer serializationTimer;
		private int serialize = 0;

		/// <summary>
		/// Log4Net logger.
		/// </summary>
		protected ILog Logger;

		// Settings store.
		protected ISettingsStore settingsStore;

		#region Constructor's stuff

		/// <summary>
		/// Base constructor for all derived settings store.
		/// </summary>
		protected AbstractConfigStore()
		{
			// Initialize logger class member.
			Logger = LogManager.GetLogger(LoggerName);

			// Initialize settings store class member.
			var manifestModuleName = GetType().Assembly.ManifestModule.Name;
			// The module name is expected to contain a dot; the prefix is everything before the
			// last one, so "Foo.Bar.dll" gives "Foo.Bar". With no dot, LastIndexOf returns -1 and
			// Substring throws.
			var prefix = manifestModuleName.Substring(0, manifestModuleName.LastIndexOf(".", StringComparison.Ordinal));
			// One write happens 20 seconds after the first pending change. Later changes inside
			// that window are folded into the same write rather than restarting the delay.
			serializationTimer = new System.Timers.Timer(20000d);
			serializationTimer.Elapsed += (sender, args) =>
			{
				// Set the local serialize flag to true. It means serialisation is needed now.
				Interlocked.Exchange(ref serialize, 1);
				// Serialize the settings class member.
				InternalSaveSettings();

			};

			// The store must be set before LoadSettings runs, and LoadSettings runs inside this
			// base constructor. So overrides such as ConfigName, GetConfigConverters and OnLoaded
			// run before any derived constructor body has set its fields.
			settingsStore = ServiceLocator.ServiceLocator.GetService<ISettingsManager>().GetSettingsStore(prefix);


			// Load and get all settings. If it doesn't exists that will init
			// its default values.
			LoadSettings();

			Logger.LogWithCode(LogCodes.InfoConfigurationLoaded);

			// Serialize current settings
			SaveSettings();
		}

		/// <summary>
		/// Deriver's name to identify the logger.
		/// </summary>
		protected abstract string LoggerName { get; }

		#endregion

		/// <summary>
		/// This event is triggered when the current settings are changed.
		/// </summary>
		public event EventHandler<ConfigurationChangedEventArgs<T>> SettingsChanged;

		/// <summary>
		/// The current settings instance.
		/// </summary>
		public virtual T Settings
		{
			get { return settings; }
			set
			{
				// The previous instance is kept so SettingsChanged can report both the old and the
				// new value. A save is then scheduled rather than written at once.
				var old = settings;
				settings = value;
				OnConfigurationChanged(old, settings);
				SaveSettings();
			}
		}

		/// <summary>
		/// This event is triggered when a property is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Id of the current config version. It should be uptaded, when 
		/// breaking changes are made in the 'T' type.
		/// </summary>
		protected virtual string CurrentConfigVersion
		{
			// Derived stores override this when T changes in a breaking way. The stored version
			// string must then have a converter registered under it, or loading falls back to
			// defaults.
			get { return "3_0_0"; }
		}

		/// <summary>
		/// Deriver's name to identify the config file.
		/// </summary>
		protected abstract string ConfigName { get; }

		/// <summary>
		/// Reads the current <see cref="Settings"/> from the store. If it cannot be
		/// loaded, it creates default.
		/// </summary>
		private void LoadSettings()
		{
			lock (Sync)
			{
				Logger.LogWithCode(LogCodes.InfoConfigurationLoading);

				// If the configuration file for 'T' exists, then read it.
				if (settingsStore.Exists(ConfigName))
				{
					Logger.LogWithCode(LogCodes.InfoConfigFound, ConfigName);

					// Read the whole file does slow down the system performance using the
					// current implementation so needed to read the first part of the file
					// just to check the version.
					try
					{
						// Only the base Configuration shape is read first, to learn the stored
						// version. The full T is read only when that version matches the current
						// one.
						var config = settingsStore.ReadSettings<Configuration>(ConfigName);
						if (config.ConfigVersion == CurrentConfigVersion)
						{
							settings = settingsStore.ReadSettings<T>(ConfigName);
						}
						else
						{
							// Version mismatch

							Logger.LogWithCode(LogCodes.WarnConfigVersionMismatch, config.ConfigVersion, CurrentConfigVersion);

							// Create a backup from the old settings
							settingsStore.CopySettings(ConfigName, string.Format("{0}_old_{1}", ConfigName, config.ConfigVersion));

							// Convert settings from old config to new
							settings = ConvertSettings(config.ConfigVersion);

							// Save the new config file
							SaveSettings();
						}
					}
					catch (Exception ex)
					{
						// Any failure while reading or converting ends here, including a missing
						// converter. The store then carries on with whatever
						// OnLoadingErrorOccurred returns.
						Logger.LogWithCode(LogCodes.WarnErrorAtLoading, ex.Message);
						Logger.LogWithCode(LogCodes.WarnErrorAtLoading, ex.StackTrace);
						settings = OnLoadingErrorOccurred();
					}
				}
				else
				{//Config not found
					Logger.LogWithCode(LogCodes.WarnConfigNotFoundCreateDefault);
					settings = CreateDeafultSettings();
				}
			}
			// This runs outside the lock, and it runs for every path: a current file, a converted
			// file, an error or no file at all.
			OnLoaded();
		}


		/// <summary>
		/// Override this in the derived to do convert settings from old version to new.
		/// </summary>
		/// <param name="readedConfigVersion"></param>
		/// <returns></returns>
		protected virtual T ConvertSettings(string readedConfigVersion)
		{
			// ToDictionary throws if two converters share the same OldConfigVersion, so each
			// source version may have only one converter.
			var convertersDict = GetConfigConverters().ToDictionary(confConverter => confConverter.OldConfigVersion);
			if (!convertersDict.ContainsKey(readedConfigVersion))
			{
				throw new Exception(string.Format("{0} Configuration converter was not found.", readedConfigVersion));
			}

			var configConverter = convertersDict[readedConfigVersion];

			// Read the old configuration
			var type = configConverter.OldConfigType;
			var storeType = settingsStore.GetType();
			// ReadSettings is generic, so it is called through reflection with the old model type,
			// which is known only at run time.
			var method = storeType.GetMethod("ReadSettings");
			var genericMethod = method.MakeGenericMethod(type);

			object convertedConfiguration = genericMethod.Invoke(settingsStore, new object[] { ConfigName });

			// convert old config to new
			convertedConfiguration = configConverter.ConvertFromPreviousVersion(convertedConfiguration);
			if (convertedConfiguration == null)
			{
				throw new Exception(string.Format("Current configuration cannot be converted from {0} to {1}.", configConverter.OldConfigVersion, configConverter.NewConfigVersion));
			}

			// Check the version id of new config

			var confVersionId = configConverter.NewConfigVersion;
			// Converters are chained from version to version until the current one is reached. A
			// chain that loops back to an earlier version never ends.
			while (confVersionId != CurrentConfigVersion)
			{
				IConfigConverter exConfigConverter;

				if (!convertersDict.ContainsKey(confVersionId))
				{
					throw new Exception(string.Format("{0} Configuration converter was not found.", confVersionId));
				}

				exConfigConverter = convertersDict[confVersionId];

				convertedConfiguration = exConfigConverter.ConvertFromPreviousVersion(convertedConfiguration);
				if (convertedConfiguration == null)
				{
					throw new Exception(string.Format("Current configuration cannot be converted from {0} to {1}.", exConfigConverter.OldConfigVersion, exConfigConverter.NewConfigVersion));
				}
				confVersionId = exConfigConverter.NewConfigVersion;
			}

			// return with current version model
			return (dynamic)convertedConfiguration;
		}


		/// <summary>
		/// When loading (deserialization) error occurred this methods is invoked.
		/// </summary>
		/// <returns>Should return the current settings. By default it returns new instance.</returns>
		protected virtual T OnLoadingErrorOccurred()
		{
			return CreateDeafultSettings();
		}

		/// <summary>
		/// Creates the deafult settings instance. By default it makes a new instance.
		/// </summary>
		/// <returns>Should return the default settings.</returns>
		protected virtual T CreateDeafultSettings()
		{
			return new T();
		}

		/// <summary>
		/// This method is invoked at end of loading.
		/// </summary>
		protected virtual void OnLoaded()
		{
		}

		/// <summary>
		/// Override this vert if you do conversion.
		/// </summary>
		/// <returns></returns>
		protected virtual List<IConfigConverter> GetConfigConverters()
		{
			return new List<IConfigConverter>();
		}

		/// <summary>
		/// Saves the current <see cref="Settings"/>. Using the serialization timer.
		/// </summary>
		protected void SaveSettings()
		{
			// The flag is 1 only from the timer firing until its write takes the lock, so a save
			// that skips the timer then is still taken by that write; a save that arrives while
			// the write is under way finds the flag at 0 and starts the timer again.
			lock (Sync)
			{
				// Start timer when it's stopped.
				if (serialize == 0)
				{
					StartSerializationTimer();
				}
			}
		}

		/// <summary>
		/// This method is invoked when the current <see cref="Settings"/> got a new value.
		/// </summary>
		/// <param name="oldConfiguration">The old <see cref="Settings"/> before the change.</param>
		/// <param name="newConfiguration">The new <see cref="Settings"/> after the change.</param>
		protected virtual void OnConfigurationChanged(T oldConfiguration, T newConfiguration)
		{
			var handler = SettingsChanged;
			if (handler != null)
			{
				handler(this, new ConfigurationChangedEventArgs<T>(oldConfiguration, newConfiguration));
			}
		}

		/// <summary>
		/// Core save settings method.
		/// </summary>
		private void InternalSaveSettings()
		{
			// Saving settings is in try catch clause to make sure, this doesn't throw any unhandled exceptions.
			try
			{
				lock (Sync)
				{
					// Set the serialize flag to 0 to allow the next save, before the write, so a
					// change made while it runs is saved by the next one.
					Interlocked.Exchange(ref serialize, 0);
					StopSerializationTimer();
					// Stamping the current version on every write lets the next load skip conversion.
					settings.ConfigVersion = CurrentConfigVersion;
					settingsStore.WriteSettings(settings, ConfigName);
				}
			}
			catch (Exception exception)
			{
				// Write to log.
				Logger.Error(exception.Message, exception);
			}
		}

		private void StopSerializationTimer()
		{
			try
			{
				// Stop timer when it's still going.
				if (serializationTimer.Enabled)
				{
					serializationTimer.Stop();
				}
			}
			catch (Exception ex)
			{
				Logger.ErrorFormat("Error occured while stopping the serialization timer: {0}", ex.Message);
			}
		}

		private void StartSerializationTimer()
		{
			try
			{
				if (!serializationTimer.Enabled)
				{
					serializationTimer.Start();
				}
			}
			catch (Exception ex)
			{
				Logger.ErrorFormat("Error occured while starting the serialization timer: {0}", ex.Message);
			}
		}
	}
}
