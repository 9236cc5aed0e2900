/*
 * Converter tied to a config type name that lists BaseConfig items and adds, removes or modifies
 * one, each returning a bool.
 */
using System.Collections.Generic;
using OPSSDKCommon.Model.Config;

namespace OPSSDKPlugin.Managers
{
    public interface IConfigConverter
    {
        string ConfigType { get; }
        List<BaseConfig> GetConfigurations();
        bool Add(BaseConfig config);
        bool Remove(BaseConfig config);
        bool Modify(BaseConfig config);
    }
}
