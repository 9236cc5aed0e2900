/*
 * Extends a settings store to a collection of items, with add, remove, modify and lookup by string
 * id, and an event for each kind of item change. Add, Remove and Modify report success as a bool;
 * AddAll and RemoveWhere return counts.
 */
using System;
using System.Collections.Generic;

namespace GarmeNia.Settings
{
    public interface ICollectionConfigStore<T, TCollectionItem> : IConfigStore<T> where T : EventArgs where TCollectionItem : EventArgs {

        event EventHandler<TCollectionItem> CollectionItemAdded;
        
        event EventHandler<TCollectionItem> CollectionItemRemoved;

        event EventHandler<ConfigurationChangedEventArgs<TCollectionItem>> CollectionItemModified;

        bool Add(TCollectionItem config);

        int AddAll(IEnumerable<TCollectionItem> configs);

        void AddOrModify(TCollectionItem config);

        bool Remove(string id);

        bool Remove(TCollectionItem config);

        int RemoveWhere(Predicate<TCollectionItem> match);

        bool Modify(TCollectionItem config);

        void Clear();

        TCollectionItem Get(string id);

        List<TCollectionItem> GetAll();
    }
}
