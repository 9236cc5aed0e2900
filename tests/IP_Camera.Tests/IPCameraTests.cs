using System.Linq;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using IP_Camera;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using Xunit;

namespace IP_Camera.Tests
{
    public class IPCameraTests
    {
        [Fact]
        public void StartAddsAnExtensionForEachEnabledCamera()
        {
            var engine = Engine.Start(typeof(IPCameraConfigStore));
            var store = ServiceLocator.GetService<IBaseCollectionConfigStore<IPCameraConfig>>();
            store.Add(new IPCameraConfig { ID = "300", Enabled = true, IPAddress = "127.0.0.1:8554" });
            store.Add(new IPCameraConfig { ID = "301", Enabled = false, IPAddress = "127.0.0.1:8555" });
            var service = new IPCameraService();
            service.Start();
            try
            {
                Assert.NotNull(engine.Get<IExtensionContainer>().GetExtension("300"));
                Assert.Null(engine.Get<IExtensionContainer>().GetExtension("301"));
            }
            finally
            {
                service.Stop();
            }
        }
    }
}
