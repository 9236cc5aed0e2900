using System;
using System.ComponentModel.Composition;
using GarmeNia.Util.Log;

namespace GarmeNia.Util.PacketLog
{
    /// <summary>
    /// Keeps the packet filters: they filter while network capture is on in the log settings, and
    /// when a filter stops for a call whose master session has ended, CaptureCompleted carries
    /// that master session id.
    /// </summary>
    [Export(typeof(IPacketLogger))]
    public class PacketLogger : IPacketLogger
    {
        private readonly ILogConfigStore logConfigStore = ServiceLocator.ServiceLocator.GetService<ILogConfigStore>();

        public event EventHandler<GenericEventArgs<string>> CaptureCompleted;

        public void RegisterPacketFilterClass(IPacketFilterClass filterClass)
        {
            filterClass.Filtering = logConfigStore.Settings.NetworkCaptureEnabled;
            logConfigStore.SettingsChanged += (sender, e) => filterClass.Filtering = e.NewConfig.NetworkCaptureEnabled;
            filterClass.FilterStopped += (sender, e) =>
            {
                var handler = CaptureCompleted;
                if (handler != null && filterClass.MasterSessionEnded(e.MasterSessionId))
                    handler(this, new GenericEventArgs<string>(e.MasterSessionId));
            };
        }
    }
}
