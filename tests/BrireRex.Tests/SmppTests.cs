using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BrireRex.Drivers.Common;
using BrireRex.SmsProtocols.Smpp;
using BrireRex.SmsProtocols.Smpp.Pdus;
using BrireRex.SmsProtocols.Smpp.Session;
using log4net;
using PridaRa.Config;
using VeltaBex.Message.SMS;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrireRex.Tests
{
    public class SmppTests
    {
        [Fact]
        public void ASmsSubmittedByTheSmppClientReachesTheSmppServerWhichAnswersItsUnbind()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Envelope received = null;
            var done = new ManualResetEventSlim();
            listener.BeginAcceptSocket(ar =>
            {
                var socket = listener.EndAcceptSocket(ar);
                var server = new SmppServerClient(socket);
                server.LoginPermissionRequired += (s, e) => server.LoginAllow(e.TransactionId, e.LoginName == "esme" && e.Password == "secret");
                server.SubmittedEnvelopeReceived += (s, e) =>
                {
                    received = e.Envelope;
                    server.SendSubmitResponese(e.TransactionId, SmppErrorCode.ESME_ROK);
                    done.Set();
                };
                server.TransactionManager.Start(socket);
            }, null);
            var config = new ConfigSmppDriver
            {
                SmppServerAddress = "127.0.0.1", SmppServerPort = ((IPEndPoint)listener.LocalEndpoint).Port,
                Username = "esme", Password = "secret", BindMode = SmppBindMode.Transceiver, SendUnbind = true
            };
            var client = new SmppClient(config, LogManager.GetLogger("test"), new DeliveryReportRegistry());
            var bound = new ManualResetEventSlim();
            client.SmppSessionOpenCompleted += (s, e) => { if (e.Item) bound.Set(); };

            client.Bind();
            Assert.True(bound.Wait(5000));
            client.SubmitMessage(new EnvelopeSMSText("msg1", "5550100", "5550199", "Hello árvíztűrő"));

            Assert.True(done.Wait(5000));
            Assert.Equal("5550199", received.Recipient);
            Assert.Equal("Hello árvíztűrő", received.MessageData);
            // The client closes its session when the unbind_resp comes, else only after its 20 s timeout.
            var closed = new ManualResetEventSlim();
            client.SmppSessionClosed += (s, e) => closed.Set();
            client.Unbind();
            Assert.True(closed.Wait(5000));
            listener.Stop();
        }

        [Fact]
        public void ABindSentAsSoonAsTheClientConnectsIsAnswered()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var config = new ConfigSmppDriver
            {
                SmppServerAddress = "127.0.0.1", SmppServerPort = ((IPEndPoint)listener.LocalEndpoint).Port,
                Username = "esme", Password = "secret", BindMode = SmppBindMode.Transceiver
            };
            var client = new SmppClient(config, LogManager.GetLogger("test"), new DeliveryReportRegistry());
            var bound = new ManualResetEventSlim();
            client.SmppSessionOpenCompleted += (s, e) => { if (e.Item) bound.Set(); };
            client.Bind();

            // The bind is already waiting when the server wraps the socket; its login handler is
            // attached a little later, as the user manager does right after construction.
            var socket = listener.AcceptSocket();
            var server = new SmppServerClient(socket);
            Thread.Sleep(200);
            server.LoginPermissionRequired += (s, e) => server.LoginAllow(e.TransactionId, true);
            server.TransactionManager.Start(socket);

            Assert.True(bound.Wait(5000));
            client.Unbind();
            server.CloseConnection();
            listener.Stop();
        }

        [Fact]
        public void AnAddressKeepsTheTypeOfNumberItWasReceivedWith()
        {
            // TON, NPI, then the address as a C string: an alphanumeric sender and a national number.
            foreach (var wire in new[] { new byte[] { 5, 0, (byte)'S', (byte)'h', (byte)'o', (byte)'p', 0 },
                                         new byte[] { 2, 1, (byte)'0', (byte)'6', (byte)'1', 0 } })
            {
                int next = 0;
                var address = GeneralAddress.Decode(wire, ref next);
                Assert.Equal((BrireRex.SmsProtocols.Smpp.Pdus.Ton)wire[0], address.Ton);
                Assert.Equal(wire, address.GetBytes());
            }
            // An international number is still shown with its "+".
            int index = 0;
            var international = GeneralAddress.Decode(new byte[] { 1, 1, (byte)'4', (byte)'7', 0 }, ref index);
            Assert.Equal("+47", international.Address);
            Assert.Equal(BrireRex.SmsProtocols.Smpp.Pdus.Ton.International, international.Ton);
        }

        [Fact]
        public void PdusSplitAcrossTcpReadsAreDecodedOnce()
        {
            // Two enquire_link PDUs (sequence numbers 1 and 2); the first read ends 8 bytes into the second.
            var stream = new byte[32];
            for (int i = 0; i < 2; i++)
            {
                stream[i * 16 + 3] = 16;
                stream[i * 16 + 7] = 0x15;
                stream[i * 16 + 15] = (byte)(i + 1);
            }
            var buffer = new System.IO.MemoryStream();
            buffer.Write(stream, 0, 24);
            Assert.Equal(new uint[] { 1 }, SmppPdu.DecodePduStream(ref buffer).Select(p => p.PduHeader.SequenceNumber).ToArray());
            buffer.Write(stream, 24, 8);
            Assert.Equal(new uint[] { 2 }, SmppPdu.DecodePduStream(ref buffer).Select(p => p.PduHeader.SequenceNumber).ToArray());
        }
    }
}
