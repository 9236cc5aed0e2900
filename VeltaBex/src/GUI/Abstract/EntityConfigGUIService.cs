/*
 * Base for GUI services that manage a collection of config entries of type TConfig. The
 * constructor fetches the typed config store from the service locator. GetPage pages whatever
 * GetItems yields, which by default is GetAllConfig.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaTor.Templates.Grid;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace VeltaBex.GUI.Abstract
{

    public abstract partial class EntityConfigGUIService<TConfig, TConfigStore> : IEntityConfigGUIService<TConfig>
        where TConfig : EventArgs, new()
        where TConfigStore : class, IBaseCollectionConfigStore<TConfig>
    {
        protected TConfigStore ConfigStore { get; private set; }

        protected EntityConfigGUIService()
        {
            ConfigStore = ServiceLocator.GetService<TConfigStore>();
        }

        public abstract string GetDisplayName();

        public virtual TConfig GetSkeleton()
        {
            return new TConfig();
        }

        public bool RemoveMultiple(string[] ids)
        {
            bool returnValue = false;
            foreach (var id in ids)
            {
                // The non-short-circuit |= makes Remove run for every id. The result is true if
                // any removal returned true, and false for an empty array.
                returnValue |= Remove(id);
            }
            return returnValue;
        }

        public PageResult<TConfig> GetPage(GridFilterProperties properties)
        {
            var filteredItems = GetItems(properties);
            // PageIndex counts from zero: with PageIndex 2 and ItemsPerPage 10, items 20 to 29 are
            // returned. The total passed to PageResult is the count of all filtered items.
            var pagedEntries = filteredItems.Skip(properties.PageIndex * properties.ItemsPerPage).Take(properties.ItemsPerPage);
            return new PageResult<TConfig>(filteredItems.Count(), pagedEntries.ToList());
        }

        protected virtual IEnumerable<TConfig> GetItems(GridFilterProperties properties)
        {
            return GetAllConfig();
        }
    }
}
