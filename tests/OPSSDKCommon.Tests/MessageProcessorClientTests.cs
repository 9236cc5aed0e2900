using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using OPSSDKCommon;
using OPSSDKCommon.Model;
using OPSSDKCommon.Model.Call;
using OPSSDKPlugin.OPS.TCP;
using Xunit;

namespace OPSSDKCommon.Tests
{
    public class MessageProcessorClientTests
    {
        /// <summary>Receives remote calls the way OPSClient does: private methods named by the caller.</summary>
        class Receiver
        {
            public readonly ManualResetEventSlim Called = new ManualResetEventSlim();
            public LoginInfo Login;
            public bool Flag;
            public bool Reset;

            public void ResetLogin()
            {
                Reset = true;
            }

            private void LoginRequest(LoginInfo info, bool flag)
            {
                Login = info;
                Flag = flag;
                Called.Set();
            }
        }

        static void Connect(out MessageProcessorClient server, out MessageProcessorClient client)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            server = new MessageProcessorClient(new TCPClient(listener.AcceptSocket()));
            client = new MessageProcessorClient(new TCPClient(socket));
            listener.Stop();
        }

        [Fact]
        public void ARemoteCallReachesTheNamedMethodWithItsArguments()
        {
            MessageProcessorClient server, client;
            Connect(out server, out client);
            var receiver = new Receiver();
            server.ClientObj = receiver;
            server.Ready();
            client.Ready();

            client.Invoke("LoginRequest", new LoginInfo { Username = "admin", Password = "p<w>&d", Version = "1.8.0" }, true);

            Assert.True(receiver.Called.Wait(5000));
            Assert.Equal("admin", receiver.Login.Username);
            Assert.Equal("p<w>&d", receiver.Login.Password);
            Assert.Equal("1.8.0", receiver.Login.Version);
            Assert.True(receiver.Flag);
            client.Close();
        }

        /// <summary>The receiver's own public methods are not remote handlers: a call naming one is not invoked.</summary>
        [Fact]
        public void ARemoteCallDoesNotReachAPublicMethod()
        {
            MessageProcessorClient server, client;
            Connect(out server, out client);
            var receiver = new Receiver();
            server.ClientObj = receiver;
            server.Ready();
            client.Ready();

            client.Invoke("ResetLogin");
            client.Invoke("LoginRequest", new LoginInfo { Username = "admin" }, false);

            Assert.True(receiver.Called.Wait(5000));
            Assert.False(receiver.Reset);
            client.Close();
        }

        [Fact]
        public void AMediaPacketArrivesOnItsChannelWithItsCodec()
        {
            MessageProcessorClient server, client;
            Connect(out server, out client);
            var packets = new List<MediaPacketEventArgs>();
            var got = new ManualResetEventSlim();
            server.MediaDataReceived += (s, e) => { packets.Add(e); got.Set(); };
            server.Ready();
            client.Ready();

            client.SendMediaData(3, 8, new byte[] { 1, 2, 3 });

            Assert.True(got.Wait(5000));
            Assert.Equal(3, packets[0].ChannelId);
            Assert.Equal(8, packets[0].CodecType);
            Assert.Equal(new byte[] { 1, 2, 3 }, packets[0].Data);
            client.Close();
        }
    }
}
