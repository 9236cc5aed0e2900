using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using IP_Camera;
using Ozeki.VoIP;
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

        [Fact]
        public void ACallToACameraIsAnsweredOnceTheCameraStreams()
        {
            // The camera: answers each request with 200 OK.
            var camera = new TcpListener(IPAddress.Loopback, 0);
            camera.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                        using (var client = camera.AcceptTcpClient())
                        {
                            client.GetStream().Read(new byte[1024], 0, 1024);
                            var ok = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\n\r\n");
                            client.GetStream().Write(ok, 0, ok.Length);
                        }
                }
                catch (SocketException) { }
                catch (System.ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            var engine = Engine.Start(typeof(IPCameraConfigStore));
            ServiceLocator.GetService<IBaseCollectionConfigStore<IPCameraConfig>>().Add(new IPCameraConfig { ID = "300", Enabled = true, IPAddress = "127.0.0.1:" + ((IPEndPoint)camera.LocalEndpoint).Port });
            var service = new IPCameraService();
            service.Start();
            try
            {
                var call = engine.Call(new Phone("100"), "300");

                Assert.True(Engine.WaitFor(() => call.CallState.IsInCall()), "state: " + call.CallState);
                call.HangUp();
            }
            finally
            {
                service.Stop();
                camera.Stop();
            }
        }
    }
}
