using System.Linq;
using System.Text;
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

        [Fact]
        public void AQueryIsAnsweredWithTheMessageStateInItsOwnField()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var esme = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            var socket = listener.AcceptSocket();
            var server = new SmppServerClient(socket);
            server.LoginPermissionRequired += (s, e) => server.LoginAllow(e.TransactionId, true);
            server.QueryInfoRequired += (s, e) => server.SendQueryInfoToClient(e.TransactionId, "", SmppMessageState.DELIVERED);
            server.TransactionManager.Start(socket);
            var stream = esme.GetStream();
            stream.ReadTimeout = 5000;

            Send(stream, Pdu(0x09, 1, C("esme"), C("secret"), C(""), new byte[] { 0x34, 0, 0, 0 }));
            ReadPdu(stream, 0x80000009);
            Send(stream, Pdu(0x03, 2, C("ABC123"), new byte[] { 0, 0, 0 }));
            var response = ReadPdu(stream, 0x80000003);
            // message_id, final_date, then message_state DELIVERED (2) and error_code 0.
            Assert.Equal(Concat(C("ABC123"), C(""), new byte[] { 2, 0 }), response.Skip(16).ToArray());
            esme.Close();
            server.CloseConnection();
            listener.Stop();
        }

        [Fact]
        public void TheSmppClientAnswersTheServersEnquireLinkDataSmAndUnbind()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var config = new ConfigSmppDriver
            {
                SmppServerAddress = "127.0.0.1", SmppServerPort = ((IPEndPoint)listener.LocalEndpoint).Port,
                Username = "esme", Password = "secret", BindMode = SmppBindMode.Transceiver
            };
            var client = new SmppClient(config, LogManager.GetLogger("test"), new DeliveryReportRegistry());
            string text = null;
            var received = new ManualResetEventSlim();
            client.EnvelopeReceived += (s, e) => { text = ((EnvelopeSMSText)e.Envelope).MessageData; received.Set(); };
            client.Bind();
            using (var smsc = listener.AcceptTcpClient())
            {
                var stream = smsc.GetStream();
                stream.ReadTimeout = 5000;
                var bind = ReadPdu(stream, 0x09);
                Send(stream, Pdu(0x80000009, Sequence(bind), C("smsc")));

                Send(stream, Pdu(0x15, 7));
                Assert.Equal(7u, Sequence(ReadPdu(stream, 0x80000015)));
                Send(stream, Pdu(0x103, 8, DataSmBody("Hi there")));
                Assert.Equal(8u, Sequence(ReadPdu(stream, 0x80000103)));
                Assert.True(received.Wait(5000));
                Assert.Equal("Hi there", text);
                Send(stream, Pdu(0x06, 9));
                Assert.Equal(9u, Sequence(ReadPdu(stream, 0x80000006)));
            }
            listener.Stop();
        }

        [Fact]
        public void ADataSmFromAnEsmeIsTakenAsASubmitAndAnsweredWithADataSmResp()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var esme = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            var socket = listener.AcceptSocket();
            var server = new SmppServerClient(socket);
            Envelope received = null;
            server.LoginPermissionRequired += (s, e) => server.LoginAllow(e.TransactionId, true);
            server.SubmittedEnvelopeReceived += (s, e) =>
            {
                received = e.Envelope;
                server.SendSubmitResponese(e.TransactionId, SmppErrorCode.ESME_ROK);
            };
            server.TransactionManager.Start(socket);
            var stream = esme.GetStream();
            stream.ReadTimeout = 5000;

            Send(stream, Pdu(0x09, 1, C("esme"), C("secret"), C(""), new byte[] { 0x34, 0, 0, 0 }));
            ReadPdu(stream, 0x80000009);
            Send(stream, Pdu(0x103, 2, DataSmBody("Hi there")));
            var response = ReadPdu(stream, 0x80000103);
            Assert.Equal(2u, Sequence(response));
            Assert.Equal("Hi there", received.MessageData);
            Assert.Equal("+456", received.Recipient);
            // The message id given in the response is the one later delivery receipts carry.
            Assert.Equal(Encoding.ASCII.GetString(response, 16, response.Length - 17), received.ReferenceIds.Single());
            esme.Close();
            server.CloseConnection();
            listener.Stop();
        }

        [Fact]
        public void ADataSmIsDecodedWithItsPayloadAsText()
        {
            var pdu = SmppPdu.DecodePdu(Pdu(0x103, 5, DataSmBody("Hi there"))).Single();
            var dataSm = Assert.IsType<DataSm>(pdu);
            Assert.Equal("+456", dataSm.DstAddress.Address);
            Assert.Equal("Hi there", dataSm.ShortMessage);
        }

        [Fact]
        public void ADataSmIsWrittenInTheDataSmLayout()
        {
            var dataSm = new DataSm(new PduHeader(CommandType.DataSm, 5))
            {
                SourceAddress = new GeneralAddress(BrireRex.SmsProtocols.Smpp.Pdus.Ton.International, BrireRex.SmsProtocols.Smpp.Pdus.NPI.ISDN, "123"),
                DstAddress = new GeneralAddress(BrireRex.SmsProtocols.Smpp.Pdus.Ton.International, BrireRex.SmsProtocols.Smpp.Pdus.NPI.ISDN, "456")
            };
            dataSm.SetShortMessageText("Hi there", null, true);
            Assert.Equal(Pdu(0x103, 5, DataSmBody("Hi there")), dataSm.GetBytes());
        }

        [Fact]
        public void AnUnsupportedPduDoesNotStopTheDecodingOfLaterOnes()
        {
            // An alert_notification (source address, ESME address), then an enquire_link in the next read.
            var buffer = new System.IO.MemoryStream();
            var alert = Pdu(0x102, 1, new byte[] { 1, 1 }, C("123"), new byte[] { 1, 1 }, C("456"));
            buffer.Write(alert, 0, alert.Length);
            Assert.ThrowsAny<System.Exception>(() => SmppPdu.DecodePduStream(ref buffer));
            var enquireLink = Pdu(0x15, 2);
            buffer.Write(enquireLink, 0, enquireLink.Length);
            Assert.IsType<EnquireLink>(SmppPdu.DecodePduStream(ref buffer).Single());
        }

        [Fact]
        public void APartedMessageIsJoinedInPartOrder()
        {
            var factory = new SmppEnvelopeFactory(LogManager.GetLogger("test"), new SmppSpecificVariablesConfig(""));
            // deliver_sm with UDHI set; the user data header says reference 7, 2 parts, and the part number.
            System.Func<byte, string, SmppPdu> part = (number, text) => SmppPdu.DecodePdu(Pdu(0x05, number,
                C(""), new byte[] { 1, 1 }, C("123"), new byte[] { 1, 1 }, C("456"), new byte[] { 0x40, 0, 0 }, C(""), C(""),
                new byte[] { 0, 0, 0, 0, (byte)(6 + text.Length), 5, 0, 3, 7, 2, number }, Encoding.ASCII.GetBytes(text))).Single();

            Assert.Null(factory.GetEnvelopeFromPdu(part(2, "world")));
            Assert.Equal("Hello world", ((EnvelopeSMSText)factory.GetEnvelopeFromPdu(part(1, "Hello "))).MessageData);
        }

        // data_sm body: service_type, source 123, destination 456, esm_class, registered_delivery,
        // data_coding 0, then the text in a message_payload TLV.
        static byte[] DataSmBody(string text)
        {
            return Concat(C(""), new byte[] { 1, 1 }, C("123"), new byte[] { 1, 1 }, C("456"), new byte[] { 0, 0, 0, 0x04, 0x24, 0, (byte)text.Length },
                          Encoding.ASCII.GetBytes(text));
        }

        static byte[] C(string text)
        {
            return Encoding.ASCII.GetBytes(text + "\0");
        }

        static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(b => b).ToArray();
        }

        static byte[] Pdu(uint commandId, uint sequence, params byte[][] body)
        {
            var pdu = Concat(new byte[16], Concat(body));
            for (int i = 0; i < 4; i++)
            {
                pdu[3 - i] = (byte)(pdu.Length >> (8 * i));
                pdu[7 - i] = (byte)(commandId >> (8 * i));
                pdu[15 - i] = (byte)(sequence >> (8 * i));
            }
            return pdu;
        }

        static uint Sequence(byte[] pdu)
        {
            return (uint)(pdu[12] << 24 | pdu[13] << 16 | pdu[14] << 8 | pdu[15]);
        }

        static void Send(NetworkStream stream, byte[] pdu)
        {
            stream.Write(pdu, 0, pdu.Length);
        }

        // Reads PDUs until one with the given command id comes, and returns it whole.
        static byte[] ReadPdu(NetworkStream stream, uint commandId)
        {
            while (true)
            {
                var pdu = ReadBytes(stream, 16);
                var length = pdu[0] << 24 | pdu[1] << 16 | pdu[2] << 8 | pdu[3];
                pdu = Concat(pdu, ReadBytes(stream, length - 16));
                if ((uint)(pdu[4] << 24 | pdu[5] << 16 | pdu[6] << 8 | pdu[7]) == commandId)
                    return pdu;
            }
        }

        static byte[] ReadBytes(NetworkStream stream, int count)
        {
            var bytes = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = stream.Read(bytes, read, count - read);
                if (n == 0)
                    throw new System.IO.EndOfStreamException();
                read += n;
            }
            return bytes;
        }
    }
}
