using System;
using System.IO;
using System.Net;
using System.Xml.Linq;
using OPSSDKCommon.Model;
using OPSSDKCommon.Remote;
using OPSSDKCommon.TCP;
using OPSSDKPlugin.OPS.TCP;

namespace OPSSDKCommon
{
    /// <summary>
    /// The IClient of one TCP connection. Each frame is a TcpMessage: a 12-byte header (payload
    /// size, data type, channel id; little-endian ints) and the payload. Data type 0 carries a remote
    /// call, an XML element with a MethodName attribute and the arguments under Args, which
    /// ReflectionHelper invokes on ClientObj; data type 1 carries a media packet of a channel
    /// (codec type byte, then the data).
    /// </summary>
    public class MessageProcessorClient : IClient
    {
        public const int MethodCall = 0;
        public const int MediaData = 1;
        private const int HeaderSize = 12;

        private readonly TCPClient tcpClient;
        private readonly object sync = new object();
        private byte[] pending = new byte[0];

        public MessageProcessorClient(TCPClient tcpClient)
        {
            this.tcpClient = tcpClient;
            tcpClient.DataReceived += TcpClientOnDataReceived;
            tcpClient.Disconnected += TcpClientOnDisconnected;
        }

        public object ClientObj { get; set; }

        public IPEndPoint RemoteEndPoint
        {
            get { return tcpClient.RemoteEndPoint; }
        }

        public event EventHandler Disconnected;
        public event EventHandler<MediaPacketEventArgs> MediaDataReceived;

        /// <summary>
        /// Starts reading the connection; frames are processed from here on.
        /// </summary>
        public void Ready()
        {
            tcpClient.StartReceive();
        }

        public void Invoke(string methodName, params object[] args)
        {
            var argsElement = new XElement("Args");
            foreach (var arg in args ?? new object[0])
            {
                if (arg == null || arg is string || arg.GetType().IsPrimitive || arg.GetType().IsEnum || arg is DateTime)
                {
                    argsElement.Add(new XElement("Arg", arg));
                    continue;
                }
                using (var stream = new MemoryStream())
                {
                    ReflectionHelper.Serialize(stream, arg);
                    stream.Position = 0;
                    argsElement.Add(XElement.Load(stream));
                }
            }
            var call = new XElement("Invoke", new XAttribute("MethodName", methodName), argsElement);
            Send(MethodCall, 0, System.Text.Encoding.UTF8.GetBytes(call.ToString(SaveOptions.DisableFormatting)));
        }

        public void SendMediaData(int channelId, sbyte codecType, byte[] data)
        {
            var payload = new byte[data.Length + 1];
            payload[0] = (byte)codecType;
            Buffer.BlockCopy(data, 0, payload, 1, data.Length);
            Send(MediaData, channelId, payload);
        }

        public void Close()
        {
            tcpClient.Close();
        }

        private void Send(int dataType, int channelId, byte[] payload)
        {
            var frame = new byte[HeaderSize + payload.Length];
            Buffer.BlockCopy(BitConverter.GetBytes(payload.Length), 0, frame, 0, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(dataType), 0, frame, 4, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(channelId), 0, frame, 8, 4);
            Buffer.BlockCopy(payload, 0, frame, HeaderSize, payload.Length);
            tcpClient.Send(frame);
        }

        private void TcpClientOnDataReceived(object sender, GenericEventArgs<byte[]> e)
        {
            lock (sync)
            {
                var buffer = new byte[pending.Length + e.Item.Length];
                Buffer.BlockCopy(pending, 0, buffer, 0, pending.Length);
                Buffer.BlockCopy(e.Item, 0, buffer, pending.Length, e.Item.Length);

                int offset = 0;
                while (buffer.Length - offset >= HeaderSize)
                {
                    var message = new TcpMessage(BitConverter.ToInt32(buffer, offset), BitConverter.ToInt32(buffer, offset + 4), BitConverter.ToInt32(buffer, offset + 8));
                    if (message.Size < 0 || buffer.Length - offset - HeaderSize < message.Size)
                        break;
                    message.Data = new byte[message.Size];
                    Buffer.BlockCopy(buffer, offset + HeaderSize, message.Data, 0, message.Size);
                    offset += HeaderSize + message.Size;
                    Process(message);
                }
                pending = new byte[buffer.Length - offset];
                Buffer.BlockCopy(buffer, offset, pending, 0, pending.Length);
            }
        }

        private void Process(TcpMessage message)
        {
            if (message.DataType == MethodCall)
            {
                if (ClientObj != null)
                    ReflectionHelper.InvokeMethod(ClientObj, new MemoryStream(message.Data));
                return;
            }
            if (message.DataType == MediaData && message.Size > 0)
            {
                var data = new byte[message.Size - 1];
                Buffer.BlockCopy(message.Data, 1, data, 0, data.Length);
                var handler = MediaDataReceived;
                if (handler != null)
                    handler(this, new MediaPacketEventArgs(message.ChannelId, (sbyte)message.Data[0], data));
            }
        }

        private void TcpClientOnDisconnected(object sender, EventArgs e)
        {
            var handler = Disconnected;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
