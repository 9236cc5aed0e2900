using System.Collections.Generic;

namespace VeltaBex.GUI.Abstract
{
    /// <summary>
    /// The config operations of the service, each handed to the config store.
    /// </summary>
    public abstract partial class EntityConfigGUIService<TConfig, TConfigStore>
    {
        public virtual TConfig Get(string id)
        {
            return ConfigStore.Get(id);
        }

        public virtual List<TConfig> GetAllConfig()
        {
            return ConfigStore.GetAll();
        }

        public virtual bool Add(TConfig config)
        {
            return ConfigStore.Add(config);
        }

        public virtual bool Modify(TConfig config)
        {
            return ConfigStore.Modify(config);
        }

        public virtual bool Remove(string id)
        {
            return ConfigStore.Remove(id);
        }
    }
}
