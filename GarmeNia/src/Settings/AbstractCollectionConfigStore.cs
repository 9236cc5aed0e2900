using System;
using System.Collections.Generic;
using GarmeNia.ServiceLocator;
using System.Linq;

namespace GarmeNia.Settings
{
	/// <summary>
	/// Base class for all configuration model which collection type of settings.
	/// </summary>
	/// <typeparam name="T">Current concrete configuration model type.</typeparam>
	/// <typeparam name="TCollectionItem">The item type of the setting collection.</typeparam>
	public abstract class AbstractCollectionConfigStore<T, TCollectionItem> : AbstractConfigStore<T>, ICollectionConfigStore<T, TCollectionItem>
		where T : EventArgs, ICollectionConfig<TCollectionItem>, new()
		where TCollectionItem : EventArgs
	{
		/// <summary>
		/// Item events go through this manager rather than being raised directly on the events
		/// below.
		/// </summary>
		private GarmeNia.NotificationManager.IEventNotificationManager notificationManager;

		protected AbstractCollectionConfigStore()
		{
			notificationManager = ServiceLocator.ServiceLocator.GetService<GarmeNia.NotificationManager.IEventNotificationManager>();
		}

		/// <summary>
		/// This method should return the identifier of the given config.
		/// </summary>
		/// <param name="config">The config to identificate.</param>
		/// <returns>The identifier.</returns>
		protected abstract string GetId(TCollectionItem config);

		#region Events

		/// <summary>
		/// This event is triggered when an item is added to the collection.
		/// </summary>
		public event EventHandler<TCollectionItem> CollectionItemAdded;

		/// <summary>
		/// This event is triggered when an item is removed from the collection.
		/// </summary>
		public event EventHandler<TCollectionItem> CollectionItemRemoved;

		/// <summary>
		/// This event is triggered when an item is modified in the collection.
		/// </summary>
		public event EventHandler<ConfigurationChangedEventArgs<TCollectionItem>> CollectionItemModified;

		#endregion

		/// <summary>
		/// Gets all items from the collection.
		/// </summary>
		/// <returns>All items.</returns>
		public virtual List<TCollectionItem> GetAll()
		{
			lock (Sync)
			{
				// A copy is returned so callers can enumerate it while the collection changes. The
				// items themselves are shared, not copied.
				return Settings.Elements.ToList();
			}
		}

		/// <summary>
		/// Clears all items from the collection.
		/// </summary>
		public virtual void Clear()
		{
			Clear(true);
		}

		/// <summary>
		/// Gets an item by identifier.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <returns>The config is found null otherwise.</returns>
		public virtual TCollectionItem Get(string id)
		{
			if (id == null)
			{
				return default(TCollectionItem);
			}

			lock (Sync)
			{
				// Items are matched by ordinal string equality on their ids. Only the first match
				// is returned.
				return Settings.Elements.FirstOrDefault(item => GetId(item) == id);
			}
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="item">The item to add.</param>
		/// <returns>True if succeed otherwise false.</returns>
		public virtual bool Add(TCollectionItem item)
		{
			return Add(item, true);
		}

		/// <summary>
		/// Add all items from the enumerable to the collection.
		/// </summary>
		/// <param name="items">The items to add.</param>
		/// <returns>The count of the added items.</returns>
		public virtual int AddAll(IEnumerable<TCollectionItem> items)
		{
			return AddAll(items, true);
		}

		/// <summary>
		/// Adds or modifies an item. Depends on the item exists already or not.
		/// </summary>
		/// <param name="item">The item to add or modify.</param>
		public virtual void AddOrModify(TCollectionItem item)
		{
			AddOrModify(item, true);
		}

		/// <summary>
		/// Removes an item by it's identifier.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <returns>True if succeed false otherwise.</returns>
		public virtual bool Remove(string id)
		{
			return Remove(id, true);
		}

		/// <summary>
		/// Removes an item.
		/// </summary>
		/// <param name="config">The item to remove.</param>
		/// <returns>True if succeed false otherwise.</returns>
		public bool Remove(TCollectionItem config)
		{
			return Remove(config, true);
		}

		/// <summary>
		/// Removes items which matches the given predicate.
		/// </summary>
		/// <param name="match">The predicate for matching.</param>
		/// <returns>The removed items count.</returns>
		public virtual int RemoveWhere(Predicate<TCollectionItem> match)
		{
			return RemoveWhere(match, true);
		}

		/// <summary>
		/// Modifies an item.
		/// </summary>
		/// <param name="config">The item to modify.</param>
		/// <returns></returns>
		public virtual bool Modify(TCollectionItem config)
		{
			return Modify(config, true);
		}

		/// <summary>
		/// This method is invoked when a collection item is modified.
		/// </summary>
		/// <param name="oldConfig">The old <see cref="Settings"/> before the change. (or null)</param>
		/// <param name="newConfig">The new <see cref="Settings"/> after the change. (or null)</param>
		protected virtual void OnConfigurationModified(TCollectionItem oldConfig, TCollectionItem newConfig)
		{
			notificationManager.SendNotification(CollectionItemModified, this, new ConfigurationChangedEventArgs<TCollectionItem>(oldConfig, newConfig));
		}

		/// <summary>
		/// This method is invoked when a collection item is added.
		/// </summary>
		/// <param name="config">The added config.</param>
		protected virtual void OnConfigurationAdded(TCollectionItem config)
		{
			notificationManager.SendNotification(CollectionItemAdded, this, config);
		}

		/// <summary>
		/// This method is invoked when a collection item is removed.
		/// </summary>
		/// <param name="config">The removed config.</param>
		protected virtual void OnConfigurationRemoved(TCollectionItem config)
		{
			notificationManager.SendNotification(CollectionItemRemoved, this, config);
		}

		/// <summary>
		/// Adds an item to the collection. With the possibility to turn off the
		/// auto save (it is saved automatically by default because it might be more
		/// comfortable).
		/// </summary>
		/// <param name="item">The item to add.</param>
		/// <param name="saveSettings">The flag for indicate automatic save. (it's true by default)</param>
		/// <returns>True if succeed otherwise false.</returns>
		protected virtual bool Add(TCollectionItem item, bool saveSettings)
		{
			lock (Sync)
			{
				// A duplicate id makes Add return false without raising an event. A null item
				// fails in GetId.
				if (Get(GetId(item)) != null)
				{
					return false;
				}

				var result = Settings.Elements.Add(item);

				if (result)
				{
					if (saveSettings)
					{
						SaveSettings();
					}

					// The listener is notified while the lock is still held, so a handler that
					// blocks on another thread using this store can deadlock.
					OnConfigurationAdded(item);
				}
				return result;
			}
		}

		/// <summary>
		/// Adds or modifies an item in the collection. With the possibility to turn off the
		/// auto save (it is saved automatically by default because it might be more
		/// comfortable).
		/// </summary>
		/// <param name="item">The item to add or modify.</param>
		/// <param name="saveSettings">The flag for indicate automatic save. (it's true by default)</param>
		protected virtual void AddOrModify(TCollectionItem item, bool saveSettings)
		{
			lock (Sync)
			{
				bool exists = Get(GetId(item)) != null;
				if (exists)
				{
					// This calls the public overloads, which always save, so saveSettings is
					// ignored here.
					Modify(item);
				}
				else
				{
					Add(item);
				}
			}
		}

		/// <summary>
		/// Clears all items. With the possibility to turn off the
		/// auto save (it is saved automatically by default because it might be more
		/// comfortable).
		/// </summary>
		/// <param name="saveSettings">The flag for indicate automatic save. (it's true by default)</param>
		protected virtual void Clear(bool saveSettings)
		{
			lock (Sync)
			{
				// Replacing the whole model fires SettingsChanged and schedules a save through the
				// setter. No per-item removal events are raised.
				Settings = new T();

				if (saveSettings)
				{
					SaveSettings();
				}
			}
		}

		/// <summary>
		/// Adds all items from the enumerable to the collection. With the possibility to turn off the
		/// auto save (it is saved automatically by default because it might be more
		/// comfortable).
		/// </summary>
		/// <param name="items">The items to add.</param>
		/// <param name="saveSettings">The flag for indicate automatic save. (it's true by default)</param>
		/// <returns>The count of the added items.</returns>
		protected int AddAll(IEnumerable<TCollectionItem> items, bool saveSettings)
		{
			lock (Sync)
			{
				var result = 0;
				foreach (var item in items)
				{
					// Each item skips its own save, so a batch costs at most one SaveSettings
					// call. Items that are already present are not counted.
					if (Add(item, false))
					{
						result++;
					}
				}

				if (result > 0)
				{
					if (saveSettings)
					{
						SaveSettings();
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Modifies an item in the collection. With the possibility to turn off the
		/// auto save (it is saved automatically by default because it might be more
		/// comfortable).
		/// </summary>
		/// <param name="config">The item to modify.</param>
		/// <param name="saveSettings">The flag for indicate automatic save. (it's true by default)</param>
		/// <returns>True if succeed otherwise false.</returns>
		private bool Modify(TCollectionItem config, bool saveSettings)
		{
			lock (Sync)
			{
				var oldItem = Get(GetId(config));
				if (oldItem == null)
				{
					return false;
				}

				// The new item is appended after the old one is removed, so modifying an item
				// moves it to the end of Elements.
				var result = Settings.Elements.Remove(oldItem);

				if (result)
				{
					Settings.Elements.Add(config);

					if (saveSettings)
					{
						SaveSettings();
					}

					OnConfigurationModified(oldItem, config);

					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Removes an item by it's identifier. With the possibility to turn off the
		/// auto save (it is saved automatically by default because it might be more
		/// comfortable).
		/// </summary>
		/// <param name="id">The id of the item to identificate.</param>
		/// <param name="saveSettings">The flag for indicate automatic save. (it's true by default)</param>
		/// <returns>True if succeed otherwise false.</returns>
		protected virtual bool Remove(string id, bool saveSettings)
		{
			lock (Sync)
			{
				var config = Get(id);
				return Remove(config, saveSettings);
			}
		}

		/// <summary>
		/// Removes an item. With the possibility to turn off the
		/// auto save (it is saved automatically by default because it might be more
		/// comfortable).
		/// </summary>
		/// <param name="config">The item to remove.</param>
		/// <param name="saveSettings">The flag for indicate automatic save. (it's true by default)</param>
		/// <returns>True if succeed otherwise false.</returns>
		private bool Remove(TCollectionItem config, bool saveSettings)
		{
			lock (Sync)
			{
				if (config != null)
				{
					// The stored item is looked up by id, so an equal-id copy passed in still
					// removes the stored instance. The event, however, reports the argument.
					var itemToDelete = Get(GetId(config));
					if (itemToDelete == null)
					{
						return false;
					}
					var result = Settings.Elements.Remove(itemToDelete);

					if (result)
					{
						if (saveSettings)
						{
							SaveSettings();
						}

						OnConfigurationRemoved(config);

						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Removes items which matches the given predicate.
		/// </summary>
		/// <param name="match">The predicate for matching.</param>
		/// <param name="saveSettings">The flag for indicate automatic save. (it's true by default)</param>
		/// <returns>The removed items count.</returns>
		protected virtual int RemoveWhere(Predicate<TCollectionItem> match, bool saveSettings)
		{
			lock (Sync)
			{
				var result = 0;

				// Iterating over a snapshot allows removal from Elements during the loop without
				// invalidating the enumerator.
				var items = GetAll();
				foreach (var item in items)
				{
					if (match(item))
					{
						Settings.Elements.Remove(item);
						result++;
						OnConfigurationRemoved(item);
					}
				}

				if (result != 0)
				{
					if (saveSettings)
					{
						SaveSettings();
					}
				}
				return result;
			}
		}
	}
}
