using System.ComponentModel.Composition;
using GarmeNia.Settings;

namespace GarmeNia.Util.Log
{
    [Export(typeof(ILogConfigStore))]
    public class LogConfigStore : AbstractConfigStore<LogConfig>, ILogConfigStore
    {
        protected override string LoggerName
        {
            get { return "LogConfigStore"; }
        }

        protected override string ConfigName
        {
            get { return "LogConfig"; }
        }
    }
}
